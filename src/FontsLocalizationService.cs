/*
 * Swaps TextMesh Pro fonts and materials on labels to match the charset of the current language.
 * Initialize loads that charset's config once, and every label call before it returns without
 * effect. On a language change the new config is loaded first. Every active LabelFontsLocalizer
 * then re-localizes its labels using the previous config and charset, so each label's current
 * assets are traced back to their originals and then forward to the new replacements. A null
 * active config stands for the standard charset, where original assets are used unchanged.
 */
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles
{
    public class FontsLocalizationService
    {
        const string CONFIGS_ROOT_PATH = "FontsLocalization/";
        LocalizationConstants.CharsetType _activeCharset;
        FontsLocalizationConfig _activeConfig;
        bool _isInitialized = false;

        #region Singleton
        static FontsLocalizationService _instance;

        public static FontsLocalizationService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FontsLocalizationService();
                }

                return _instance;
            }
        }
        #endregion

        public void Initialize()
        {
            if (_isInitialized)
            {
                SBDebug.LogWarning("Trying to initialize LocalizationService twice", null);
                return;
            }

            LoadConfigForCurrentLanguage();
            _isInitialized = true;
        }

        void LoadConfigForCurrentLanguage()
        {
            var language = LocalizationService.GetCurrentLanguage();
            _activeCharset = LocalizationConstants.charsetForLanguage[language];
            LoadConfig();
        }

        void LoadConfig()
        {
            if (_activeCharset != LocalizationConstants.CharsetType.standard)
            {
                // The path is built from the enum name, e.g. CharsetType.ja gives
                // FontsLocalization/ja, so the config asset must sit at that path under a
                // Resources folder.
                var configPath = CONFIGS_ROOT_PATH + _activeCharset.ToString();
                _activeConfig = Resources.Load<FontsLocalizationConfig>(configPath);
            }
            else
            {
                _activeConfig = null;
            }
        }

        public void HandleLanguageChanged()
        {
            // The game is still introducing itself
            if (!_isInitialized)
            {
                return;
            }

            // The old values are captured before reloading because labels still carry assets from
            // the old config.
            var oldConfig = _activeConfig;
            var oldCharset = _activeCharset;
            LoadConfigForCurrentLanguage();
            LocalizePresentLabels(oldConfig, oldCharset);
        }

        void LocalizePresentLabels(FontsLocalizationConfig oldConfig, LocalizationConstants.CharsetType oldCharset)
        {
            // Only active objects are returned, so localizers on inactive GameObjects are not
            // reached by this pass.
            var localizers = Object.FindObjectsOfType<LabelFontsLocalizer>();

            foreach (var localizer in localizers)
            {
                localizer.Localize(oldConfig, oldCharset);
            }
        }

        // To be called when setting labels created BEFORE initial localization
        public void LocalizeLabel(TMP_Text label)
        {
            // The game is still introducing itself
            if (!_isInitialized)
            {
                return;
            }

            // The label's current assets are taken as the originals, which holds only while it
            // still carries its authored font and material.
            LocalizeLabelWithOriginals(label, label.font, label.fontSharedMaterial);
        }

        // To be called when setting labels created AFTER initial localization
        public void LocalizeLabel(TMP_Text label, FontsLocalizationConfig oldConfig, LocalizationConstants.CharsetType oldCharset)
        {
            // The game is still introducing itself
            if (!_isInitialized)
            {
                return;
            }

            // From standard, the label still has its originals. Otherwise, e.g. ja to ko, the ja
            // config maps the current assets back to originals before the ko config maps them
            // forward.
            if (oldCharset == LocalizationConstants.CharsetType.standard)
            {
                LocalizeLabel(label);
            }
            else
            {
                var originalFont = oldConfig.FindOriginalForFont(label.font);
                var originalMaterial = oldConfig.FindOriginalForMaterial(label.fontSharedMaterial);

                LocalizeLabelWithOriginals(label, originalFont, originalMaterial);
            }
        }

        void LocalizeLabelWithOriginals(TMP_Text label, TMP_FontAsset originalFont, Material originalMaterial)
        {
            var localizedFont = _activeConfig != null ? _activeConfig.FindReplacementForFont(originalFont) : originalFont;
            Material localizedMaterial;

            // Some labels were badly set up to use the base material and not a variant
            if (originalMaterial.name.EndsWith(" Material"))
            {
                // E.g. "Foo SDF Material" becomes "Foo SDF - No Outline" and is looked up by name
                // in the active config; with no active config the base material is kept.
                var key = originalMaterial.name.Replace(" Material", " - No Outline");
                localizedMaterial = _activeConfig != null ? _activeConfig.FindReplacementForMaterial(key) : originalMaterial;
                SBDebug.LogWarning("Default font material used in label", label.gameObject.name);
            }
            else
            {
                localizedMaterial = _activeConfig != null ? _activeConfig.FindReplacementForMaterial(originalMaterial) : originalMaterial;
            }

            // Unity's bool conversion is false for null or destroyed objects. Both assets must
            // resolve or the label is left untouched, and ForceMeshUpdate rebuilds the text mesh
            // at once.
            if (localizedFont && localizedMaterial)
            {
                label.font = localizedFont;
                label.fontSharedMaterial = localizedMaterial;
                label.ForceMeshUpdate();
            }
            else
            {
                SBDebug.LogError("Failed to localize font for label", label.gameObject.name);
            }
        }
    }
}
