/*
 * Feeds the TextMeshPro localizer base class with text and culture from the LocalizationService
 * singleton. It subscribes Refresh to the service's language-changed signal, so Refresh runs after
 * each language load.
 */
using System.Globalization;

namespace alsanor.spiritbubbles
{
    public class SBTextLocalizer : ATextMeshProLocalizer
    {
        private LocalizationService LocalizationService
        {
            get { return LocalizationService.Instance; }
        }

        public override CultureInfo CultureInfo
        {
            get { return LocalizationService.GetCurrentCulture(); }
        }

        protected override string GetText(string key)
        {
            if (LocalizationService == null)
            {
                return string.Empty;
            }
            // Missing keys come back as the key itself, not as an empty string.
            string value = LocalizationService.Localize(key);
            return value;
        }

        protected override void AddLanguageChangedListener()
        {
            alsanor.spiritbubbles.LocalizationService.languageChangedSignal.AddListener(Refresh);
        }

        protected override void RemoveLanguageChangedListener()
        {
            alsanor.spiritbubbles.LocalizationService.languageChangedSignal.RemoveListener(Refresh);
        }
    }
}
