#pragma warning restore 01591
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Renders a sprite into its own render texture with a crosshatch fill and an outline, fitted
    /// inside the given pixel size while keeping the sprite's aspect ratio.
    /// </summary>
    public class BuildingConstructionTextureHelper : MonoBehaviour
    {
        const float BORDER_WIDTH = 3.2f;
        const float CROSSHATCH_TEX_SIZE = 32f;

        public Material crosshatchMaterial;
        public Material outlineMaterial;
        RenderTexture _renderTexture;

        void CreateConstructionTexture(Sprite sprite, int width, int height)
        {
            _renderTexture = new RenderTexture(width, height, 0);

            Texture2D spriteTexture = sprite.texture;
            Rect textureRect = sprite.textureRect;
            int cropWidth = Mathf.RoundToInt(textureRect.width);
            int cropHeight = Mathf.RoundToInt(textureRect.height);
            // Two extra pixels per axis give a one-pixel transparent border around the crop.
            // Together with Clamp wrapping, sampling past the sprite's edges reads transparent
            // pixels instead of sprite pixels.
            RenderTexture renderedCroppedTexture = RenderTexture.GetTemporary(cropWidth + 2, cropHeight + 2);
            // DrawTexture takes its source rect in normalized 0..1 coordinates of the whole
            // texture, so the sprite's pixel rect is divided by the texture size.
            Rect sourceRect = new Rect(textureRect.x / spriteTexture.width, textureRect.y / spriteTexture.height, textureRect.width / spriteTexture.width, textureRect.height / spriteTexture.height);
            RenderTexture.active = renderedCroppedTexture;
            GL.Clear(true, true, Color.clear);
            GL.PushMatrix();
            // Top is 0 and bottom is the full height, so y grows downward in this pixel space.
            GL.LoadPixelMatrix(0, cropWidth + 2, cropHeight + 2, 0);
            Graphics.DrawTexture(new Rect(1, 1, cropWidth, cropHeight), spriteTexture, sourceRect, 0, 0, 0, 0);
            GL.PopMatrix();
            renderedCroppedTexture.wrapMode = TextureWrapMode.Clamp;

            float widthPerHeightRect = (float)width / (float)height;
            float widthPerHeightSprite = (float)textureRect.width / (float)textureRect.height;
            float scaledImageWidth = width;
            float scaledImageHeight = height;
            float relativeScaledImageWidth = 1;
            float relativeScaledImageHeight = 1;

            // Apply yet another scaling to account for the fact that the rect the texture is drawn to might
            // have a different size/ratio than the sprite. Normally, we just apply a scale to the texture and
            // it is stretched to the correct size/ratio. In this case we need to account for this and calculate
            // the image size ourselves. The result is that the constructionTexture has the same ratio as the
            // original image. 
            // Setting the _ImageWidth and _ImageHeight properties allows the crosshatch texture to have the correct
            // pixel mapping and scale as well.
            if (widthPerHeightRect < widthPerHeightSprite) {
                // Example: a 200x100 rect (ratio 2) with a 300x100 sprite (ratio 3) gives height
                // floor(200/3)=66 and a relative height of 0.66, leaving empty bands above and
                // below.
                scaledImageHeight = Mathf.FloorToInt(width / widthPerHeightSprite);
                relativeScaledImageHeight = scaledImageHeight / height;
            } else {
                scaledImageWidth = Mathf.FloorToInt(height * widthPerHeightSprite);
                relativeScaledImageWidth = scaledImageWidth / width;
            }

            Material crosshatchMaterialInstance = Instantiate(crosshatchMaterial);
            // One crosshatch tile covers 32 pixels of the drawn image. For example, a 200 pixel
            // width with relative width 1 gives a scale of 6.25.
            crosshatchMaterialInstance.SetTextureScale("_AuxTex", new Vector2(relativeScaledImageWidth * (width / CROSSHATCH_TEX_SIZE), relativeScaledImageHeight * (height / CROSSHATCH_TEX_SIZE)));

            Material outlineMaterialInstance = Instantiate(outlineMaterial);
            // Passed as a fraction of the image size so the border stays 3.2 pixels whatever the
            // image size is; for example 3.2/200 = 0.016.
            outlineMaterialInstance.SetFloat("_BorderWidthByImageWidth", BORDER_WIDTH / scaledImageWidth);
            outlineMaterialInstance.SetFloat("_BorderWidthByImageHeight", BORDER_WIDTH / scaledImageHeight);

            // Centers the fitted image, splitting the leftover space equally on both sides.
            Rect dstRect = new Rect(0.5f * (width - scaledImageWidth), 0.5f * (height - scaledImageHeight), scaledImageWidth, scaledImageHeight);
            RenderTexture.active = _renderTexture;
            GL.Clear(true, true, Color.clear);
            GL.PushMatrix();
            GL.LoadPixelMatrix(0, width, height, 0);
            // The crosshatch is drawn first and the outline on top of it, both into the same
            // target rect.
            Graphics.DrawTexture(dstRect, renderedCroppedTexture, crosshatchMaterialInstance);
            Graphics.DrawTexture(dstRect, renderedCroppedTexture, outlineMaterialInstance);
            GL.PopMatrix();
            RenderTexture.ReleaseTemporary(renderedCroppedTexture);
        }

        public void ApplyToRawImage(RawImage rawImage, Sprite inputSprite)
        {
            int width = Mathf.RoundToInt(rawImage.rectTransform.rect.width);
            int height = Mathf.RoundToInt(rawImage.rectTransform.rect.height);

            CreateConstructionTexture(inputSprite, width, height);
            rawImage.texture = _renderTexture;
            rawImage.color = Color.white;
        }
    }
}
