/*
 * Editor constants. The localization menu root ends in a slash, so item names append directly. The
 * preference key names the stored editor language.
 */
namespace alsanor.spiritbubbles.editor
{
   public static class EditorLocalizationConstants
   {
      public const string MENU_ROOT        = "Spirit Bubbles/Localization/";
      public const string PREFERRED_EDITOR_LANGUAGE_KEY = "PREFERRED_EDITOR_LANGUAGE_KEY";
   }
}
