using System;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// A Facebook profile picture, loaded through the image cache.
    /// </summary>
    public class FacebookProfilePicture : MonoBehaviour
    {
        public void Configure(IImageCacheService imageCacheService)
        {
            throw new NotImplementedException("J35");
        }
    }
}
