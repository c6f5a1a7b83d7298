/*
 * Decodes image bytes into sprites kept by string id; Initialize must run first, since it creates
 * the dictionary the other methods use, and calling it again drops every cached sprite.
 */
using System.Collections.Generic;
using Alsanor.Signals;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Sprites made from downloaded image data (the Facebook pictures), kept by id for the
    /// session. CacheUpdatedSignal fires when an image is added.
    /// </summary>
    public class ImageCacheService : MonoBehaviour, IImageCacheService
    {
        private readonly Signal _cacheUpdatedSignal = new Signal();
        private Dictionary<string, Sprite> _sprites;

        public Signal CacheUpdatedSignal
        {
            get { return _cacheUpdatedSignal; }
        }

        public void Initialize()
        {
            _sprites = new Dictionary<string, Sprite>();
            SBDebug.AddBreadcrumb("Setup ImageCacheService");
        }

        public bool HasSprite(string id)
        {
            return _sprites.ContainsKey(id);
        }

        public Sprite GetSprite(string id)
        {
            // Throws KeyNotFoundException for an unknown id, so callers check HasSprite first.
            return _sprites[id];
        }

        public void AddImageData(string id, byte[] data)
        {
            var texture = new Texture2D(2, 2);
            // LoadImage resizes the 2x2 texture to the decoded image, so the rect below spans the
            // whole picture.
            texture.LoadImage(data);
            // A repeated id replaces its earlier sprite.
            _sprites[id] = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            _cacheUpdatedSignal.Dispatch();
        }
    }
}
