using UnityEngine;
using UnityEngine.UI;

namespace Versioning
{
    public class PanelVersionNumber : MonoBehaviour
    {
        [SerializeField]
        private Text labelVersionNumber;

        void Start()
        {
            // The label shows only in environments ordered at or before DEBUG_PLAYBACK, e.g.
            // "1.2.3-debug". In every other environment the panel removes itself.
            if (SbsEnvironment.CurrentEnvironment <= SbsEnvironmentName.DEBUG_PLAYBACK)
            {
                labelVersionNumber.text = string.Format(
                    "{0}-{1}",
                    Version.Load().ToString(),
                    SbsEnvironment.CurrentEnvironment.ToString().ToLower());
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
