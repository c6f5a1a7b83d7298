/*
 * Reuses instances of one prefab: Spawn pops a parked instance or instantiates a new one,
 * reparents and activates it, then notifies it if it implements INotifiablePooledBehaviour;
 * Despawn deactivates it and parks it under the pool for a later Spawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Pool of instances of a prefab. Despawned instances are deactivated and kept under the pool
    /// until spawned again.
    /// </summary>
    public class BehaviourPool<T> : MonoBehaviour where T : MonoBehaviour
    {
        public T prefab;

        private readonly Stack<T> _available = new Stack<T>();

        public T Spawn(Transform parent)
        {
            // An empty stack means a fresh Instantiate, so the pool grows with demand.
            T instance = _available.Count > 0 ? _available.Pop() : Instantiate(prefab);
            instance.transform.SetParent(parent, false);
            instance.gameObject.SetActive(true);

            INotifiablePooledBehaviour notifiable = instance as INotifiablePooledBehaviour;
            if (notifiable != null)
            {
                notifiable.OnSpawned();
            }
            return instance;
        }

        public void Despawn(T instance)
        {
            instance.gameObject.SetActive(false);
            // false keeps local rather than world position, rotation and scale when reparenting.
            instance.transform.SetParent(transform, false);
            _available.Push(instance);
        }
    }
}
