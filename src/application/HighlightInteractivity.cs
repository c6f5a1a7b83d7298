/*
 * Where a tap is accepted while a highlight shows: anywhere, or only inside it. TapAnywhere is the
 * default.
 */
namespace alsanor.spiritbubbles.application
{
    public enum HighlightInteractivity
    {
        TapAnywhere,
        TapInHighlight
    }
}
