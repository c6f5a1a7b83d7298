// Stand-in for TextMesh Pro's text measure: character count and pages.
namespace TMPro
{
    public class TMP_TextInfo
    {
        public int characterCount;
        public int pageCount;
        public TMP_PageInfo[] pageInfo;

        internal TMP_TextInfo(int characterCount, TMP_PageInfo[] pageInfo)
        {
            this.characterCount = characterCount;
            this.pageInfo = pageInfo;
            // Unlike in TextMesh Pro, pageCount here always equals pageInfo.Length.
            pageCount = pageInfo.Length;
        }
    }

    public struct TMP_PageInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;
    }
}
