// Stand-in for Unity's UI package (UnityEngine.UI): plain holders of what the scripts set; nothing
// is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class Slider : Selectable
    {
        public float value;
    }
}
