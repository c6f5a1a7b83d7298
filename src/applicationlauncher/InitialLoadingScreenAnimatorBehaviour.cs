using UnityEngine;

namespace alsanor.spiritbubbles.applicationlauncher
{
    /// <summary>
    /// The launcher's loading screen, which LoadingRoot shows and hides.
    /// </summary>
    public class InitialLoadingScreenAnimatorBehaviour : MonoBehaviour
    {
    }
}
