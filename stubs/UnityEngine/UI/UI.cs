// Stand-in for Unity's UI package (UnityEngine.UI: graphics, buttons, toggles, the grid layout),
// its events (UnityEngine.Events) and pointer interfaces (UnityEngine.EventSystems).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class CanvasGroup : Behaviour { }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T value);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> call) { listeners.Add(call); }
        public void Invoke(T value) { foreach (UnityAction<T> call in listeners.ToArray()) call(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { public Color color = Color.white; }
    /// <summary>
    /// fillAmount is a plain field that takes any value here; Unity's Image clamps it to the range
    /// 0 to 1.
    /// </summary>
    public class Image : Graphic { public Sprite sprite; public Sprite overrideSprite; public float fillAmount = 1; }
    public class RawImage : Graphic { public Texture texture; }
    public class Text : Graphic { public string text = ""; public TextAnchor alignment; }

    public class Selectable : MonoBehaviour { public bool interactable = true; }
    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public int horizontal { get { return left + right; } }
        public int vertical { get { return top + bottom; } }
    }

    // Lays its active child RectTransforms out once a frame, as the canvas rebuild does.
    public abstract class LayoutGroup : MonoBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        protected DrivenRectTransformTracker m_Tracker;

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
        protected RectTransform rectTransform { get { return (RectTransform)transform; } }
        protected List<RectTransform> rectChildren
        {
            // Only inactive children are left out here; Unity also leaves out children whose
            // layout ignorer asks to ignore layout.
            get { return transform.children.OfType<RectTransform>().Where(r => r.gameObject.activeInHierarchy).ToList(); }
        }

        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        void Update() { SetLayoutHorizontal(); SetLayoutVertical(); }

        // Where the content starts on the axis: padding plus the share of the free space that the
        // child alignment leaves before it.
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float surplus = rectTransform.rect.size[axis] - required;
            float alignment = (axis == 0 ? (int)childAlignment % 3 : (int)childAlignment / 3) * 0.5f;
            return (axis == 0 ? padding.left : padding.top) + surplus * alignment;
        }

        // Places the child from its parent's top-left corner: pos along the axis, size across it.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            m_Tracker.Add(this, rect, DrivenTransformProperties.Anchors | DrivenTransformProperties.AnchoredPosition | DrivenTransformProperties.SizeDelta);
            rect.anchorMin = rect.anchorMax = Vector2.up;
            if (axis == 0)
            {
                rect.sizeDelta = new Vector2(size, rect.sizeDelta.y);
                rect.anchoredPosition = new Vector2(pos + size * rect.pivot.x, rect.anchoredPosition.y);
            }
            else
            {
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, size);
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -pos - size * (1 - rect.pivot.y));
            }
        }
    }

    /// <summary>
    /// This class is abstract here and lays nothing out itself, while Unity's GridLayoutGroup is a
    /// concrete component that places the cells; a subclass must implement SetLayoutHorizontal and
    /// SetLayoutVertical.
    /// </summary>
    public abstract class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        [SerializeField] protected Corner m_StartCorner;
        [SerializeField] protected Axis m_StartAxis;
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] protected Vector2 m_Spacing;
        [SerializeField] protected Constraint m_Constraint;
        [SerializeField] protected int m_ConstraintCount = 2;

        public Corner startCorner { get { return m_StartCorner; } set { m_StartCorner = value; } }
        public Axis startAxis { get { return m_StartAxis; } set { m_StartAxis = value; } }
        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
        /// <summary>
        /// Any value is stored here, including zero or negatives; Unity's setter raises values
        /// below 1 to 1.
        /// </summary>
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = value; } }
    }
}
