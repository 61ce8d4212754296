// Stand-in for the Unity engine: UI (RectTransform, CanvasGroup, UnityEngine.UI graphics, buttons and grids).
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// A Transform with a rectangle laid out in its parent's rectangle; a root's parent rectangle is the screen.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Rect rect
        {
            get
            {
                var p = parent as RectTransform;
                float pw = p != null ? p.rect.width : Screen.width, ph = p != null ? p.rect.height : Screen.height;
                float w = pw * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = ph * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        /// <summary>
        /// The pivot's place relative to the anchors' reference point, kept in localPosition.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 o = AnchorPoint();
                return new Vector2(localPosition.x - o.x, localPosition.y - o.y);
            }
            set
            {
                Vector2 o = AnchorPoint();
                localPosition = new Vector3(o.x + value.x, o.y + value.y, localPosition.z);
            }
        }

        private Vector2 AnchorPoint()
        {
            var p = parent as RectTransform;
            if (p == null)
                return Vector2.zero;
            Rect r = p.rect;
            float ax = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x, ay = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
            return new Vector2(r.x + r.width * ax, r.y + r.height * ay);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public struct ColorBlock
    {
        public Color disabledColor { get; set; }

        public static ColorBlock defaultColorBlock => new ColorBlock { disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

        /// <summary>
        /// Interactable, and so is every CanvasGroup on it and its parents.
        /// </summary>
        public bool IsInteractable()
        {
            foreach (var group in GetComponentsInParent<CanvasGroup>())
            {
                if (!group.interactable)
                    return false;
            }
            return interactable;
        }
    }

    /// <summary>
    /// onClick is invoked by whoever presses it (the host).
    /// </summary>
    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }
}
