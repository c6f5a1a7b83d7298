/*
 * Sprite cache keyed by string ID. Raw image bytes are added by ID, and HasSprite allows a check
 * before GetSprite. CacheUpdatedSignal lets listeners react to changes.
 */
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
    public interface IImageCacheService
    {
        void Initialize();
        bool HasSprite(string id);
        Sprite GetSprite(string id);
        void AddImageData(string id, byte[] data);
        
        Signal CacheUpdatedSignal { get; }
    }
}
