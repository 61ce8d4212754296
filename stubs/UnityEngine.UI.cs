// Stand-in for the Unity engine: UI (RectTransform, CanvasGroup, UnityEngine.UI graphics, buttons and grids).
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// A Transform with a rectangle of size sizeDelta, its anchors and pivot at the centre as the engine's defaults.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Rect rect => new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        /// <summary>
        /// The pivot's place relative to the parent's centre, kept in localPosition.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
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

        public bool IsInteractable()
        {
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
