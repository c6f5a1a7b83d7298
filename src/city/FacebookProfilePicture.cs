/*
 * Shows a profile picture from an image cache and refreshes whenever the cache signals an update,
 * so a picture that arrives later still appears. Configure must run before SetUserId because
 * Refresh reads the service; OnDestroy detaches the listener.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A Facebook profile picture, shown from the image cache once the user's picture is there.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class FacebookProfilePicture : MonoBehaviour
    {
        private IImageCacheService _imageCacheService;
        private string _cacheKey;

        public void Configure(IImageCacheService imageCacheService)
        {
            _imageCacheService = imageCacheService;
            _imageCacheService.CacheUpdatedSignal.AddListener(Refresh);
        }

        public void SetUserId(string userId)
        {
            // The cache key is the user id prefixed with "fb"; until it is set, Refresh does
            // nothing.
            _cacheKey = "fb" + userId;
            Refresh();
        }

        private void Refresh()
        {
            if (_cacheKey != null && _imageCacheService.HasSprite(_cacheKey))
            {
                GetComponent<Image>().sprite = _imageCacheService.GetSprite(_cacheKey);
            }
        }

        private void OnDestroy()
        {
            if (_imageCacheService != null)
            {
                _imageCacheService.CacheUpdatedSignal.RemoveListener(Refresh);
            }
        }
    }
}
