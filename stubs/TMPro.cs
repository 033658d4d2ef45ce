// Stand-in for TextMeshPro's UI components (TMPro), which can't be had here: a text and a dropdown
// that only hold the values the scripts read and write. Nothing is drawn; the start prints the text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }
}
