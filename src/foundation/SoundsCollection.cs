using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// A library of sounds, each an id with its clip variations, registered in the AudioEngine.
    /// </summary>
    public class SoundsCollection : ScriptableObject
    {
        public List<SoundAndClipPair> sounds = new List<SoundAndClipPair>();
    }
}
