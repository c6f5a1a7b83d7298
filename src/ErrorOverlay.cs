/*
 * Shows an error overlay, loaded as an additive scene, when a parsed exception arrives.
 * ShowException appends the exception text to a static buffer and loads the scene unless an
 * overlay exists or is already loading. Outside production the overlay copies the buffer into its
 * label each frame. Dismiss enters safe mode and resets the application, while Continue only
 * closes the overlay.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Alsanor.Services.ErrorAnalytics;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles
{
    public class ErrorOverlay : MonoBehaviour
    {
        private const int MAX_LENGTH = 10000;

        public Text exceptionLabel;
        public Button dismissButton;
        [Header("CI-only")]
        public RectTransform exceptionPanel;
        public Button continueButton;

        private static bool isLoading = false;
        private static string lastExceptionText = string.Empty;
        private string displayedText = string.Empty;

        public static ErrorOverlay Instance
        {
            // Searches the loaded scenes on every access, so it returns null while no overlay
            // object exists, including while its scene is still loading.
            get { return FindObjectOfType<ErrorOverlay>(); }
        }

        public static void ShowException(ParsedException ex)
        {
            var instance = Instance;
            string fullExceptionText = ex.errorClass + "\n\n" + ex.errorMessage + "\n\n" + ex.stackTrace;
            CI_PushExceptionText(fullExceptionText);
            if (!(instance) && !isLoading)
            {
                SceneManager.LoadScene("ErrorOverlay", LoadSceneMode.Additive);
                // Stays set until the new overlay's Start runs, so exceptions that arrive while
                // the scene loads do not load it a second time.
                isLoading = true;
            }
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless SPIRIT_BUBBLES_CI is defined, so
        /// in other builds the buffer stays empty.
        /// </summary>
        [Conditional("SPIRIT_BUBBLES_CI")]
        private static void CI_PushExceptionText(string text)
        {
            lastExceptionText = lastExceptionText + text + "\n\n\n    =-=-=-=-=-=    \n\n\n";
        }

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            if (SbsEnvironment.CurrentEnvironment == SbsEnvironment.Environment.PRODUCTION)
            {
                // In production the exception panel and the continue button are hidden, leaving
                // only dismiss.
                exceptionPanel.gameObject.SetActive(false);
                continueButton.gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            isLoading = false;
            dismissButton.AddClickListener(Dismiss);
            continueButton.AddClickListener(Continue);
            displayedText = string.Empty;
        }

        void Update()
        {
            if (SbsEnvironment.CurrentEnvironment != SbsEnvironment.Environment.PRODUCTION)
            {
                UpdateExceptionText();
            }
        }

        private void UpdateExceptionText()
        {
            // Keeps only the first 10000 characters, so text from later exceptions past that limit
            // is dropped. The comparison below then skips rewriting the label when nothing has
            // changed.
            if (lastExceptionText.Length > MAX_LENGTH)
            {
                lastExceptionText = lastExceptionText.Substring(0, MAX_LENGTH);
            }
            if (displayedText != lastExceptionText)
            {
                exceptionLabel.text = lastExceptionText;
                displayedText = lastExceptionText;
            }
        }

        private void Dismiss()
        {
            lastExceptionText = string.Empty;
            Destroy(gameObject);
            var localHistory = LocalHistory.Instance;
            localHistory.isInSafeModeAfterError = true;
            LocalHistory.Save();
            ApplicationController.Reset();
        }

        private void Continue()
        {
            lastExceptionText = string.Empty;
            Destroy(gameObject);
        }
    }
}
