// Stand-in of the TextMeshPro package of the Unity engine, written for this project: texts and
// input fields keep what the game writes in them.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }
}
