/*
 * Each instance serves as a dictionary key for one story element's object.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public class GameplayStoryElementData
    {
        public string elementType;
    }
}
