/*
 * Plays an iron bubble's explosion through the iron bubble engine and logs that it happened.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class PlayIronBubbleExplosionCommand : BaseNoAllocCommand
    {
        [Inject] public IIronBubbleEngine _ironBubbleEngine { private get; set; }

        public void Execute(IronBubbleData ironBubble)
        {
            _ironBubbleEngine.PlayIronBubbleExplosion(ironBubble);
            Debug.Log("Iron bubble exploded");
        }
    }
}
