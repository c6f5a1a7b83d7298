using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The frames of a bubble colour, one per rotation step; FakeLightingBehaviour blends between
    /// neighbouring frames.
    /// </summary>
    public class SpriteCollection : ScriptableObject
    {
        public List<Sprite> sprites = new List<Sprite>();
    }
}
