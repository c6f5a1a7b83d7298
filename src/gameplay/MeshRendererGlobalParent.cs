using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// One shared parent for the world-space meshes, so they are not moved with the objects that
    /// create them. Made on first use if the scene has none.
    /// </summary>
    public class MeshRendererGlobalParent : MonoBehaviour
    {
        private static MeshRendererGlobalParent _instance;

        public static MeshRendererGlobalParent Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("MeshRendererGlobalParent").AddComponent<MeshRendererGlobalParent>();
                }
                return _instance;
            }
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        public void Attach(Transform meshTransform)
        {
            meshTransform.SetParent(transform, true);
        }
    }
}
