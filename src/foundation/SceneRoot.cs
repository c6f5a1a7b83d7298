using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Root component of a loaded scene. Enabled roots are registered, so loaders and commands can
    /// find a scene's root by its type once the scene is loaded.
    /// </summary>
    public class SceneRoot : MonoBehaviour
    {
        private static readonly List<SceneRoot> _instances = new List<SceneRoot>();

        public Canvas canvas;

        /// <summary>
        /// The most recently enabled root of type T or a subtype, or null when none is loaded.
        /// </summary>
        public static T GetInstance<T>() where T : SceneRoot
        {
            for (int i = _instances.Count - 1; i >= 0; i--)
            {
                T instance = _instances[i] as T;
                if (instance != null)
                {
                    return instance;
                }
            }
            return null;
        }

        /// <summary>
        /// Called by whoever injects the root, once its injections are set.
        /// </summary>
        public virtual void OnPostConstruct()
        {
        }

        protected virtual void OnEnable()
        {
            _instances.Remove(this);
            _instances.Add(this);
        }

        protected virtual void OnDisable()
        {
            _instances.Remove(this);
        }
    }
}
