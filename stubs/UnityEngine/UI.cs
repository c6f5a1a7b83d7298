// Stand-in for UnityEngine.UI and the Canvas types: components as state plus their events; clicks and drags come through EventSystem.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private Camera m_Camera;

        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
        public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private static Material _defaultGraphicMaterial;
        [SerializeField] private Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        public RectTransform rectTransform => transform as RectTransform;

        internal Canvas canvas => GetComponentInParent<Canvas>();

        public virtual Material defaultMaterial
        {
            get
            {
                if (_defaultGraphicMaterial == null)
                {
                    _defaultGraphicMaterial = new Material { name = "Default UI Material" };
                }
                return _defaultGraphicMaterial;
            }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = string.Empty;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>Interactable here and not switched off by a CanvasGroup above it.</summary>
        internal bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            // Every CanvasGroup above counts here. Unity's Selectable stops at a group with
            // ignoreParentGroups set, a property this stub's CanvasGroup lacks.
            foreach (var group in GetComponentsInParent<CanvasGroup>())
            {
                if (!group.interactable)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// eventData is ignored, so a click with any button fires onClick; Unity's Button reacts
        /// only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>A change fires onValueChanged, as the real setter does.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // As in Button, eventData is ignored here, while Unity's Toggle takes only the left
            // button.
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = string.Empty;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        /// <summary>A change fires onValueChanged; onEndEdit is raised by whoever ends the editing (the host).</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value)
                {
                    return;
                }
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private bool m_Horizontal = true;
        private Vector2 _normalizedPosition;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }

        public Vector2 normalizedPosition
        {
            get { return _normalizedPosition; }
            // The value is only stored and content does not move, unlike Unity's ScrollRect, which
            // repositions content to match.
            set { _normalizedPosition = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return _normalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, _normalizedPosition.y); }
        }
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        internal abstract void Arrange();
    }

    /// <summary>Stacks the active children along one axis by their sizes, from the top or the left.</summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        internal abstract bool Vertical { get; }

        /// <summary>
        /// Children are packed edge to edge by sizeDelta alone, with no padding, spacing or
        /// alignment, and the group then resizes itself to their total. Unity's layout groups use
        /// those settings and leave their own size to a ContentSizeFitter. Vertical example:
        /// heights 100 and 50 with pivots at 0.5 give y of -50 and -125 and a group height of 150.
        /// </summary>
        internal override void Arrange()
        {
            float offset = 0f;
            var self = transform as RectTransform;
            foreach (Transform child in transform)
            {
                var rect = child as RectTransform;
                if (rect == null || !child.gameObject.activeSelf)
                {
                    continue;
                }
                Vector2 size = rect.sizeDelta;
                if (Vertical)
                {
                    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -offset - size.y * (1f - rect.pivot.y));
                    offset += size.y;
                }
                else
                {
                    rect.anchoredPosition = new Vector2(offset + size.x * rect.pivot.x, rect.anchoredPosition.y);
                    offset += size.x;
                }
            }
            if (self != null)
            {
                self.sizeDelta = Vertical ? new Vector2(self.sizeDelta.x, offset) : new Vector2(offset, self.sizeDelta.y);
            }
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override bool Vertical => true;
    }

    public static class LayoutRebuilder
    {
        /// <summary>Arranges the layout groups under the rect, innermost first.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            var groups = layoutRoot.GetComponentsInChildren<LayoutGroup>();
            for (int i = groups.Length - 1; i >= 0; i--)
            {
                if (groups[i].enabled)
                {
                    groups[i].Arrange();
                }
            }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800f, 600f);

        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
    }
}
