namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Bootstrap of a scene context under the ApplicationContext. The cross-context bindings of the
    /// application are visible to it.
    /// </summary>
    public abstract class ChildContextBootstrap : ContextView
    {
        private void Awake()
        {
            OnAwake();
        }

        protected abstract void OnAwake();
    }
}
