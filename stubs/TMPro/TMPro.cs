// Stand-in for the TextMeshPro package: the UI text component as plain state (text, color, alignment).
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Left, Right }

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;
        public TextAlignmentOptions alignment;

        public void SetText(string value) { text = value; }
    }
}
