// Stands in for TextMesh Pro's TMP_ColorGradient (a reference only).
using UnityEngine;

namespace TMPro
{
    public class TMP_ColorGradient : ScriptableObject
    {
    }
}
