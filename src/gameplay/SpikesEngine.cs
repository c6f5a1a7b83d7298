/*
 * Creates the view of each spikes element from one prefab under this engine's transform, positions
 * it from its config, and ties it to the spikes data passed with it.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Places the spikes of a level.
    /// </summary>
    public class SpikesEngine : BaseEngine, ISpikesEngine
    {
        /// <summary>
        /// Pairs one spikes config from the level with the data object that will own its view.
        /// </summary>
        public struct CreateSpikesVO
        {
            public SpikesConfig config;
            public SpikesData data;

            public CreateSpikesVO(SpikesConfig config, SpikesData data)
            {
                this.config = config;
                this.data = data;
            }
        }

        public SpikesBehaviour prefab;

        public void CreateSpikes(CreateSpikesVO spikes)
        {
            SpikesBehaviour behaviour = Instantiate(prefab, transform);
            behaviour.gameObject.SetActive(true);
            // The tag is set in code, so every clone carries SPIKE whatever the prefab holds.
            behaviour.gameObject.tag = Tags.SPIKE;
            // The config's transform is applied after parenting, so it acts on a transform that
            // already sits under this engine.
            spikes.config.transform.ApplyTo(behaviour.transform);
            AttachBehaviourToData(spikes.data, behaviour);
            Debug.Log("Spikes placed at " + behaviour.transform.position);
        }
    }
}
