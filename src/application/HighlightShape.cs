/*
 * Outline shape of a highlight. RoundRect is 0 and so the default.
 */
namespace alsanor.spiritbubbles.application
{
    public enum HighlightShape
    {
        RoundRect,
        Circle
    }
}
