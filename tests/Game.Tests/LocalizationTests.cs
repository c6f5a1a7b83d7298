/*
 * Tests the localization service on the engine of this test process, using one service instance
 * started once for the whole class. Each test sets PreferredLanguage itself before asserting,
 * because the instance is shared and a language left by another test would change the results.
 */
using System;
using System.IO;
using alsanor.spiritbubbles;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The localization service as the launcher starts it, on this process's engine: English is loaded as the
    /// fallback first, then the preferred language; labels follow a language change.
    /// </summary>
    public class LocalizationTests
    {
        /// <summary>
        /// Started once, when the class is first used.
        /// </summary>
        private static readonly LocalizationService Service = Start();

        private static LocalizationService Start()
        {
            Engine.Configure(AppContext.BaseDirectory, Path.Combine(Path.GetTempPath(), "loca-" + Guid.NewGuid().ToString("N")));
            // The instance comes from a shared Instance property, so it is initialized only if no
            // earlier start in this process has done so.
            var service = LocalizationService.Instance;
            if (!service.IsInitialized())
            {
                service.Initialize();
            }
            return service;
        }

        /// <summary>
        /// The cases trace the lookup: a key with German text gives that text, a key without German
        /// text falls back to English, and an unknown key comes back as itself.
        /// </summary>
        [Theory]
        [InlineData(LocalizationConstants.Language.de, LocaKeys.GENERAL_x_of_y_label, "2 von 5")]
        [InlineData(LocalizationConstants.Language.de, LocaKeys.SHOP_coming_soon, "Coming soon!")]
        [InlineData(LocalizationConstants.Language.de, "NO_SUCH_KEY", "NO_SUCH_KEY")]
        [InlineData(LocalizationConstants.Language.en, LocaKeys.GENERAL_x_of_y_label, "2 of 5")]
        public void LooksUpTheLanguageThenEnglishThenTheRawKey(LocalizationConstants.Language language, string key, string expected)
        {
            Service.PreferredLanguage = language;

            // L.Format fills the placeholders of the looked-up text; for example, {0} of {1} with
            // 2 and 5 gives 2 of 5.
            Assert.Equal(expected, L.Format(key, 2, 5));
        }

        [Fact]
        public void FormatsNumbersInTheLanguagesCulture()
        {
            Service.PreferredLanguage = LocalizationConstants.Language.de;
            // German groups thousands with dots and English with commas.
            Assert.Equal("1.234.567", L.FormatNumber(1234567));

            Service.PreferredLanguage = LocalizationConstants.Language.en;
            Assert.Equal("1,234,567", L.FormatNumber(1234567));
        }

        [Fact]
        public void ALanguageChangeRelabelsOpenTextsAndSwapsFontsPerCharset()
        {
            Service.PreferredLanguage = LocalizationConstants.Language.en;
            var go = new GameObject("label");
            // The object is built inactive, so all three components exist before any of them
            // starts; activating it and running one frame lets the localizers set the label's text
            // and font.
            go.SetActive(false);
            var label = go.AddComponent<TextMeshProUGUI>();
            go.AddComponent<LabelFontsLocalizer>();
            go.AddComponent<SBTextLocalizer>().key = LocaKeys.SHOP_coming_soon;
            go.SetActive(true);
            Engine.Frame();
            var englishFont = label.font;
            Assert.Equal("Coming soon!", label.text);

            Service.PreferredLanguage = LocalizationConstants.Language.de;
            // The language change alone keeps this text, since the key has no German text and
            // falls back to English. The new key only shows after Refresh, and it shows
            // unformatted, with its placeholders.
            Assert.Equal("Coming soon!", label.text);
            go.GetComponent<SBTextLocalizer>().key = LocaKeys.GENERAL_x_of_y_label;
            go.GetComponent<SBTextLocalizer>().Refresh();
            Assert.Equal("{0} von {1}", label.text);
            // German keeps the English font, Japanese swaps it, and switching back to English
            // restores the first font and relabels the text in English.
            Assert.Same(englishFont, label.font);

            Service.PreferredLanguage = LocalizationConstants.Language.ja;
            Assert.Equal("Default Font JA", label.font.name);

            Service.PreferredLanguage = LocalizationConstants.Language.en;
            Assert.Same(englishFont, label.font);
            Assert.Equal("{0} of {1}", label.text);
            UnityEngine.Object.Destroy(go);
        }
    }
}
