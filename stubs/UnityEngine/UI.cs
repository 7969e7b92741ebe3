// Stand-in for Unity's UI package: not Unity, only the members that the game's scripts call.
// Nothing is drawn: each element keeps what the scripts set, for the host to show.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        // The Image on the button's own object.
        public Image image => GetComponent<Image>();
    }
}
