// Stand-in for TextMesh Pro's font asset: a named asset that labels point to.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }
}
