using alsanor.spiritbubbles.applicationlauncher;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The launch loading overlay. The launcher hands it over once; later calls show and hide
    /// that same overlay. ForceHide is safe to call when no overlay was handed over.
    /// </summary>
    public static class LoadingRoot
    {
        private static InitialLoadingScreenAnimatorBehaviour _loadingScreen;

        public static void Show(InitialLoadingScreenAnimatorBehaviour loadingScreen)
        {
            _loadingScreen = loadingScreen;
            Show();
        }

        public static void Show()
        {
            _loadingScreen.gameObject.SetActive(true);
        }

        public static void Hide()
        {
            _loadingScreen.gameObject.SetActive(false);
        }

        public static void ForceHide()
        {
            if (_loadingScreen != null)
            {
                _loadingScreen.gameObject.SetActive(false);
            }
        }
    }
}
