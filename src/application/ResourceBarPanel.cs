using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The resource bar's panel, located by the tutorials that point at it.
    /// </summary>
    public class ResourceBarPanel : MonoBehaviour
    {
    }
}
