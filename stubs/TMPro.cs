// Stands in for TextMeshPro (TMPro): the 3D text component; only its text is used.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
    }
}
