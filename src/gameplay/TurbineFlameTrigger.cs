/*
 * Turns collisions with a turbine's flame collider into engine and turbine events. Tagged grid
 * nodes go out through the engine's bubble signal. An objective balloon's rigidbody is handed to
 * the turbine while inside the flame, so the flight pushes it. SetTurbineEngine must be called
 * before the first enter event.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class TurbineFlameTrigger : MonoBehaviour
    {
        public TurbineBehaviour turbine;
        TurbineEngine _turbineEngine;

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if (TagsHelper.IsDestroyedByTurbineFlame(collision.tag))
            {
                // The tag check assumes the collider carries a GridNodeBehaviour. Its data is
                // sent, not the behaviour.
                var shootableBubble = collision.GetComponent<GridNodeBehaviour>();
                _turbineEngine.OnBubblePassedTurbineSignal.Dispatch(shootableBubble.data);
            }
            if (collision.CompareTag(Tags.OBJECTIVE_BALLOON))
            {
                turbine.OnObjectiveBalloonEnteredFlame(collision.attachedRigidbody);
            }
        }
        
        public void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag(Tags.OBJECTIVE_BALLOON))
            {
                turbine.OnObjectiveBalloonExitedFlame();
            }
        }

        public void SetTurbineEngine(TurbineEngine turbineEngine)
        {
            _turbineEngine = turbineEngine;
        }
    }
}
