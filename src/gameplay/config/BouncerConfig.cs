/*
 * Serializable level record of one bouncer: an int id, one of six Type values (Rect by default),
 * and a placement starting at zero position and rotation with unit scale.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class BouncerConfig
    {
        public enum Type
        {
            Rect,
            Round,
            RoundRect,
            Square,
            Triangle,
            Reactive
        }

        public int id;
        public Type type;
        public TransformConfig transform = new TransformConfig();
    }
}
