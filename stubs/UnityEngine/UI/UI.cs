// Stand-in for Unity's uGUI types that the game names (UnityEngine.UI Graphic, Image, Text,
// Button): plain components that keep their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = string.Empty;
    }

    public class Button : Behaviour
    {
    }
}
