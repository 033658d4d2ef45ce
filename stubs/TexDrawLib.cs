// Stand-in for the TEXDraw renderer (TexDrawLib), which can't be had here: it keeps the TeX text it
// is given and draws nothing; the start prints the text.
using UnityEngine;

namespace TexDrawLib
{
    public class TEXDraw : MonoBehaviour
    {
        public string text;
    }
}
