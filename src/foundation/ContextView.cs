namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Scene object that holds a context. When it is destroyed with its scene, the context's
    /// controllers are deconstructed.
    /// </summary>
    public class ContextView : strange.extensions.context.impl.ContextView
    {
        protected virtual void OnDestroy()
        {
            BaseControllerContext controllerContext = context as BaseControllerContext;
            if (controllerContext != null)
            {
                controllerContext.OnRemove();
            }
        }
    }
}
