/*
 * Re-fonts every TextMesh Pro label under this GameObject, inactive ones included, through
 * FontsLocalizationService. It does this once at Start, and again with the previous config when
 * the service handles a language change.
 */
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles
{
    public class LabelFontsLocalizer : MonoBehaviour
    {
        void Start()
        {
            Localize();
        }

        public void Localize()
        {
            var labels = GetComponentsInChildren<TMP_Text>(true);

            for (var i = 0; i < labels.Length; ++i)
            {
                var label = labels[i];

                // Takes labels on this object, plus child labels whose GameObject has no localizer
                // of its own; those are left to their own component.
                if (label.gameObject == gameObject || label.GetComponent<LabelFontsLocalizer>() == null)
                {
                    FontsLocalizationService.Instance.LocalizeLabel(labels[i]);
                }
            }
        }

        public void Localize(FontsLocalizationConfig oldConfig, LocalizationConstants.CharsetType oldCharset)
        {
            var labels = GetComponentsInChildren<TMP_Text>(true);

            for (var i = 0; i < labels.Length; ++i)
            {
                var label = labels[i];

                if (label.gameObject == gameObject || label.GetComponent<LabelFontsLocalizer>() == null)
                {
                    FontsLocalizationService.Instance.LocalizeLabel(labels[i], oldConfig, oldCharset);
                }
            }
        }
    }
}
