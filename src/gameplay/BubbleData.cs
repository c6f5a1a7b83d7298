/*
 * The state of one bubble, shared between the gameplay logic and its BubbleBehaviour: its colour,
 * its state, optional attached elements and its fall timer.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class BubbleData : BehaviourData<BubbleBehaviour>, IGridNodeData
    {
        public BubbleColor color;
        public BubbleState state;
        public HingeData hinge;
        public PigeonHouseData pigeonHouse;
        public PowerUpData powerUp;
        public FireBombBurningEffectBehaviour fireBombBurningEffect;
        public bool isCompletelyOnScreen;

        /// <summary>
        /// Seconds a falling bubble has left before it explodes.
        /// </summary>
        public float fallingTimeLeft;

        public GridNodeData GridNodeData { get; private set; }

        public BubbleData()
        {
            // Each bubble gets its own grid-node record when it is constructed, so GridNodeData is
            // never null.
            GridNodeData = new GridNodeData(this);
        }
    }
}
