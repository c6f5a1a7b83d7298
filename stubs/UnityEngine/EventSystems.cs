// Stand-in for UnityEngine.EventSystems: the EventSystem turns the host's pointer (Input) into pointer and drag events on the UI under it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        internal Vector2 delta { get; set; }
        internal bool dragging { get; set; }
    }

    /// <summary>
    /// Each frame reads the one pointer of Input. A press goes to the topmost raycast target Graphic whose screen
    /// rect holds the point (canvas sorting order, then hierarchy order); each event goes to the first object
    /// from there up the parents that handles it. Moving past pixelDragThreshold starts a drag; a release
    /// without a drag on the pressed object clicks it.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        [SerializeField] private int m_DragThreshold = 10;

        private PointerEventData _pointer;
        private GameObject _pressed;
        private GameObject _dragTarget;

        internal static EventSystem current { get; private set; }

        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }

        private void OnEnable()
        {
            if (current == null)
            {
                current = this;
            }
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        private void Update()
        {
            if (current != this)
            {
                return;
            }
            if (Input.touchCount == 0)
            {
                return;
            }
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                Press(touch);
            }
            else if (_pointer != null)
            {
                Move(touch);
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Release(touch);
                }
            }
        }

        private void Press(Touch touch)
        {
            _pointer = new PointerEventData { pointerId = touch.fingerId, position = touch.position, pressPosition = touch.position };
            GameObject hit = RaycastTop(touch.position);
            _pressed = hit;
            _dragTarget = hit != null ? FindHandler<IDragHandler>(hit) : null;
            if (hit != null)
            {
                Execute<IPointerDownHandler>(hit, h => h.OnPointerDown(_pointer));
            }
        }

        private void Move(Touch touch)
        {
            _pointer.delta = touch.position - _pointer.position;
            _pointer.position = touch.position;
            if (_dragTarget == null)
            {
                return;
            }
            if (!_pointer.dragging && (_pointer.position - _pointer.pressPosition).magnitude >= pixelDragThreshold)
            {
                _pointer.dragging = true;
                Execute<IBeginDragHandler>(_dragTarget, h => h.OnBeginDrag(_pointer));
            }
            if (_pointer.dragging && _pointer.delta != Vector2.zero)
            {
                Execute<IDragHandler>(_dragTarget, h => h.OnDrag(_pointer));
            }
        }

        /// <summary>
        /// Release sends no pointer-up and no drop event in this stub, whereas Unity also calls
        /// OnPointerUp on the pressed object and, after a drag, OnDrop on the object under the
        /// pointer.
        /// </summary>
        private void Release(Touch touch)
        {
            if (_pointer.dragging)
            {
                Execute<IEndDragHandler>(_dragTarget, h => h.OnEndDrag(_pointer));
            }
            else if (_pressed != null)
            {
                GameObject clicked = FindHandler<IPointerClickHandler>(_pressed);
                GameObject hit = RaycastTop(touch.position);
                if (clicked != null && hit != null && FindHandler<IPointerClickHandler>(hit) == clicked)
                {
                    Execute<IPointerClickHandler>(clicked, h => h.OnPointerClick(_pointer));
                }
            }
            _pointer = null;
            _pressed = null;
            _dragTarget = null;
        }

        private static GameObject FindHandler<T>(GameObject start) where T : class, IEventSystemHandler
        {
            for (Transform t = start.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Any())
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static IEnumerable<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            return go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled);
        }

        private static void Execute<T>(GameObject start, Action<T> call) where T : class, IEventSystemHandler
        {
            GameObject target = FindHandler<T>(start);
            if (target == null)
            {
                return;
            }
            foreach (T handler in Handlers<T>(target).ToArray())
            {
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static GameObject RaycastTop(Vector2 screenPosition)
        {
            var corners = new Vector3[4];
            GameObject best = null;
            int bestOrder = int.MinValue;
            List<int> bestPath = null;
            // Every raycast-target Graphic is tested here, so a canvas needs no GraphicRaycaster
            // and masks and raycast filters are not consulted, unlike Unity, where both decide
            // which graphics can be hit.
            foreach (var graphic in Object.FindObjectsOfType<UI.Graphic>())
            {
                if (!graphic.raycastTarget || !graphic.isActiveAndEnabled || graphic.rectTransform == null || !Receives(graphic))
                {
                    continue;
                }
                Canvas canvas = graphic.canvas;
                graphic.rectTransform.GetWorldCorners(corners);
                Vector2 min = ToScreen(corners[0], canvas);
                Vector2 max = ToScreen(corners[2], canvas);
                // Only the two diagonal corners are compared, so a rotated rect is hit-tested as
                // the axis-aligned box between them, whereas Unity tests the rotated rect itself.
                if (screenPosition.x < Mathf.Min(min.x, max.x) || screenPosition.x > Mathf.Max(min.x, max.x)
                    || screenPosition.y < Mathf.Min(min.y, max.y) || screenPosition.y > Mathf.Max(min.y, max.y))
                {
                    continue;
                }
                int order = canvas != null ? canvas.sortingOrder : 0;
                List<int> path = HierarchyPath(graphic.transform);
                if (best == null || order > bestOrder || (order == bestOrder && ComparePaths(path, bestPath) > 0))
                {
                    best = graphic.gameObject;
                    bestOrder = order;
                    bestPath = path;
                }
            }
            return best;
        }

        private static bool Receives(UI.Graphic graphic)
        {
            foreach (var canvas in graphic.GetComponentsInParent<Canvas>())
            {
                if (!canvas.enabled)
                {
                    return false;
                }
            }
            // Every CanvasGroup up the parents counts here, whereas Unity stops at a group that
            // has ignoreParentGroups set.
            foreach (var group in graphic.GetComponentsInParent<CanvasGroup>())
            {
                if (!group.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        private static Vector2 ToScreen(Vector3 world, Canvas canvas)
        {
            Camera camera = canvas != null ? canvas.worldCamera : null;
            return camera != null ? (Vector2)camera.WorldToScreenPoint(world) : new Vector2(world.x, world.y);
        }

        private static List<int> HierarchyPath(Transform t)
        {
            var path = new List<int>();
            for (; t.parent != null; t = t.parent)
            {
                path.Insert(0, t.GetSiblingIndex());
            }
            path.Insert(0, t.GetInstanceID());
            return path;
        }

        private static int ComparePaths(List<int> a, List<int> b)
        {
            for (int i = 0; i < Mathf.Min(a.Count, b.Count); i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return a.Count.CompareTo(b.Count);
        }
    }
}
