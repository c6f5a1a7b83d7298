/*
 * Declares a root variant that adds nothing to CityStartLevelDialogRoot.
 */
namespace alsanor.spiritbubbles.city{

public class CityStartLevelDialogNoTiersRoot : CityStartLevelDialogRoot {
}

}
