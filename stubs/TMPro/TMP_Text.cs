// Stand-in for TextMesh Pro's text components: text, font, material, colour and a measure of the text's characters and pages.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private static readonly Regex RichTextTag = new Regex("<[^<>]+>");

        [SerializeField] private string m_text = string.Empty;
        [SerializeField] private TMP_FontAsset m_fontAsset = (TMP_FontAsset)Resources.NamedAsset(typeof(TMP_FontAsset), "Default Font");
        [SerializeField] private Material m_sharedMaterial = (Material)Resources.NamedAsset(typeof(Material), "Default Font - Outline");
        [SerializeField] private int m_maxVisibleCharacters = int.MaxValue;

        private TMP_TextInfo _textInfo = new TMP_TextInfo(0, new TMP_PageInfo[0]);
        private bool _isMeshDirty = true;

        public string text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                _isMeshDirty = true;
            }
        }

        public TMP_FontAsset font
        {
            get { return m_fontAsset; }
            set
            {
                m_fontAsset = value;
                _isMeshDirty = true;
            }
        }

        public Material fontSharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; }
        }

        public float alpha
        {
            get { return color.a; }
            set
            {
                var c = color;
                c.a = value;
                color = c;
            }
        }

        public int maxVisibleCharacters
        {
            get { return m_maxVisibleCharacters; }
            set { m_maxVisibleCharacters = value; }
        }

        /// <summary>The measure of the text as of the last mesh update (ForceMeshUpdate, or the frame's end after a change).</summary>
        public TMP_TextInfo textInfo
        {
            get { return _textInfo; }
        }

        public void ForceMeshUpdate()
        {
            _textInfo = GetTextInfo(m_text);
            _isMeshDirty = false;
        }

        /// <summary>
        /// Measures a text as this label would show it, without showing it: the characters left once rich-text tags
        /// are taken out, on one page that spans the whole string (page indices are positions in the given string).
        /// </summary>
        public TMP_TextInfo GetTextInfo(string text)
        {
            var source = text ?? string.Empty;
            var page = new TMP_PageInfo
            {
                firstCharacterIndex = 0,
                lastCharacterIndex = source.Length - 1
            };
            return new TMP_TextInfo(RichTextTag.Replace(source, string.Empty).Length, new[] { page });
        }

        private void LateUpdate()
        {
            if (_isMeshDirty)
            {
                ForceMeshUpdate();
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
