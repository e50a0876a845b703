// Stand-in for Unity UI and TextMeshPro, which can't run here: the text is kept, not drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }
}

namespace TMPro
{
    public enum FontStyles { Normal, Bold, Italic, Highlight }

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public FontStyles fontStyle;
    }
}
