/*
 * Tracks the name of the scene context that last finished loading. A null or empty name means no
 * valid context, which ApplicationController uses to refuse a scene switch while another one is in
 * progress.
 */
namespace alsanor.spiritbubbles.application
{
    public class ContextModel
    {
        private string _currentContextName;

        /// <summary>
        /// A finish reported without an invalidation in between is logged, and the new name still
        /// replaces the old one.
        /// </summary>
        public void HandleContextFinishedLoading(string contextName)
        {
            if (IsCurrentContextValid())
            {
                SBDebug.LogWarning("Current context is already valid", "Context: " + _currentContextName);
            }
            _currentContextName = contextName;
        }

        public void InvalidateCurrentContext()
        {
            _currentContextName = null;
        }

        public bool IsCurrentContextValid()
        {
            return !string.IsNullOrEmpty(_currentContextName);
        }
    }
}
