using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Base of the scene engines. It pairs data objects with the behaviours that show them.
    /// </summary>
    public class BaseEngine : MonoBehaviour, IBaseEngine
    {
        public static TBehaviour GetBehaviourFromData<TBehaviour>(IBehaviourData<TBehaviour> data) where TBehaviour : MonoBehaviour
        {
            return data.Behaviour;
        }

        public static void AttachBehaviourToData<TData, TBehaviour>(TData data, TBehaviour behaviour)
            where TData : IBehaviourData<TBehaviour>
            where TBehaviour : DataBehaviour<TData>
        {
            data.Behaviour = behaviour;
            behaviour.data = data;
        }

        /// <summary>
        /// Unpairs the data from its behaviour and returns the behaviour, for example to destroy it.
        /// </summary>
        public static TBehaviour DetachDataBehaviour<TData, TBehaviour>(TData data)
            where TData : IBehaviourData<TBehaviour>
            where TBehaviour : DataBehaviour<TData>
        {
            TBehaviour behaviour = data.Behaviour;
            data.Behaviour = null;
            if (behaviour != null)
            {
                behaviour.data = default(TData);
            }
            return behaviour;
        }
    }
}
