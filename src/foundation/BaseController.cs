namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Long-lived controller owned by a context. OnPostConstruct runs once its injections are set,
    /// OnDeconstruct when the context goes away.
    /// </summary>
    public abstract class BaseController
    {
        private bool _isConstructed;

        internal void PostConstruct()
        {
            if (!_isConstructed)
            {
                _isConstructed = true;
                OnPostConstruct();
            }
        }

        internal void Deconstruct()
        {
            if (_isConstructed)
            {
                _isConstructed = false;
                OnDeconstruct();
            }
        }

        protected virtual void OnPostConstruct()
        {
        }

        protected virtual void OnDeconstruct()
        {
        }
    }
}
