/*
 * A slot around a pigeon house; its int value indexes PigeonHouseData.connectedBubbles.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum PigeonHouseBubblePosition
    {
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft,
        Bottom
    }
}
