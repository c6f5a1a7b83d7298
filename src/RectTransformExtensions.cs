using UnityEngine;

namespace alsanor.spiritbubbles
{
    public static class RectTransformExtensions
    {
        /// <summary>
        /// The rect in screen pixels that the transform covers, seen through the given camera.
        /// </summary>
        public static Rect GetScreenRect(this RectTransform rectTransform, Camera camera)
        {
            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            Vector3 bottomLeft = camera.WorldToScreenPoint(corners[0]);
            Vector3 topRight = camera.WorldToScreenPoint(corners[2]);
            return new Rect(bottomLeft.x, bottomLeft.y, topRight.x - bottomLeft.x, topRight.y - bottomLeft.y);
        }
    }
}
