using UnityEngine;

namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Behaviour half of a data-behaviour pair; BaseEngine sets its data when attaching it.
    /// </summary>
    public class DataBehaviour<TData> : MonoBehaviour
    {
        public TData data;

        public void DestroyGameObject()
        {
            Destroy(gameObject);
        }
    }
}
