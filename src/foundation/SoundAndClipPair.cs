/*
 * A serializable entry that ties a sound id to the clip variations that can play for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    [Serializable]
    public class SoundAndClipPair
    {
        public string id;
        public List<AudioClip> clips = new List<AudioClip>();
    }
}
