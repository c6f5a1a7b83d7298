/*
 * Vertical placement for a character speech panel. Bottom is 0 and so the default.
 */
namespace alsanor.spiritbubbles.application
{
   public enum CharacterSpeechPanelLocation
   {
      Bottom,
      Middle,
      Top
   }
}
