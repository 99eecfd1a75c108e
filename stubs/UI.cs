// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems) types the scripts use,
// and the UnityEngine.Networking namespace that several scripts import. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    /// <summary>
    /// Only two colours here; Unity's ColorBlock also has pressed and disabled colours.
    /// </summary>
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
    }

    public class Button : Behaviour
    {
        public ColorBlock colors;
    }

    public class GridLayoutGroup : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}

namespace UnityEngine.Networking
{
    // The scripts import this namespace and use nothing from it.
    internal static class Unused
    {
    }
}
