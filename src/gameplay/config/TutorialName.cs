/*
 * Tutorial names a level's logic can refer to; None, value 0, is the default, followed by two
 * Overlay names and fifteen Popup names. Values follow declaration order, so inserting a name in
 * the middle renumbers every later one.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public enum TutorialName
    {
        None,
        OverlayAimHere,
        OverlayBubbleSwap,
        PopupMatchThree,
        PopupBubbleBounce,
        PopupChainReaction,
        PopupGoldenHinge,
        PopupCollectible,
        PopupCompanion,
        PopupObjectiveBalloonBlock,
        PopupObjectiveBalloonBounce,
        PopupObjectiveFire,
        PopupRemoveHingeBoost,
        PopupFireballBoost,
        PopupBombRushBoost,
        PopupHinge,
        PopupPigeonHouseDestruction,
        PopupPigeonHouseHinge
    }
}
