using System.Globalization;
using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Writes the text of its localization key into the TextMesh Pro label on the same object while
    /// enabled, and again whenever the language changes.
    /// </summary>
    public abstract class ATextMeshProLocalizer : MonoBehaviour
    {
        public string key;

        public abstract CultureInfo CultureInfo { get; }

        public void Refresh()
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            GetComponent<TMP_Text>().text = GetText(key);
        }

        protected abstract string GetText(string key);

        protected abstract void AddLanguageChangedListener();

        protected abstract void RemoveLanguageChangedListener();

        private void OnEnable()
        {
            AddLanguageChangedListener();
            Refresh();
        }

        private void OnDisable()
        {
            RemoveLanguageChangedListener();
        }
    }
}
