/*
 * Lets the balloon's bottom part point back to the balloon behaviour it belongs to.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveBalloonBottomBehaviour : MonoBehaviour
    {
        public ObjectiveBalloonBehaviour balloonBehaviour;
    }
}
