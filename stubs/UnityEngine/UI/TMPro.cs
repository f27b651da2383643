// Stand-in for the TextMeshPro package (UI text and world text), written for this project (it is not available here).
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text { }

    // World-space text: never a pointer target, as it sits on no canvas.
    public class TextMeshPro : TMP_Text { }
}
