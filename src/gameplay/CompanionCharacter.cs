/*
 * Keeps a ducking flag and switches the Spine character between the duck and idle animation sets
 * whenever that flag changes.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The companion beside the cannon. It ducks while the aim points its way.
    /// </summary>
    public class CompanionCharacter : MonoBehaviour
    {
        private static readonly SpineCharacterAnimationSet ANIMSET_IDLE = new SpineCharacterAnimationSet(null, "idle");
        private static readonly SpineCharacterAnimationSet ANIMSET_DUCK = new SpineCharacterAnimationSet("duck_in", "duck_loop", "duck_out");

        public SpineCharacterWrapper characterWrapper;

        private bool _isDucking;

        public bool IsDucking
        {
            get { return _isDucking; }
            set
            {
                // Setting the same value again does nothing. The flag can therefore be set every
                // frame without restarting the current animation set.
                if (_isDucking != value)
                {
                    _isDucking = value;
                    characterWrapper.SwitchToAnimationSet(value ? ANIMSET_DUCK : ANIMSET_IDLE);
                }
            }
        }
    }
}
