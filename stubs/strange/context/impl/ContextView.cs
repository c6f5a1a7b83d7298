// Stands in for StrangeIoC's ContextView: the scene object that holds a context.
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public Context context { get; set; }
    }
}
