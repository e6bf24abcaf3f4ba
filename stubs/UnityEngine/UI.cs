// Stand-in for the Unity engine: no rendering; it runs the game's scripts as Unity would.
// What "the screen" shows is the text of the active Texts and the fill of the active Images.
namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public sealed class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}

namespace UnityEngine.Events
{
    // Nothing from here is called; the scripts only name the namespace.
    internal static class Placeholder { }
}
