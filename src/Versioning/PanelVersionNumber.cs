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
            // The label shows only in environments ordered before PRODUCTION, e.g.
            // "1.2.3-staging". In production the panel removes itself.
            if (SbsEnvironment.CurrentEnvironment < SbsEnvironment.Environment.PRODUCTION)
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
