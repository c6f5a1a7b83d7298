/*
 * Instantiates iron magnets at the given positions and pairs each with its data. ActiveMagnets is
 * kept in step with each magnet's state, and the iron bubbles read that list through
 * IActiveMagnetsProvider.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Creates the iron magnets and tells the iron bubbles which of them pull.
    /// </summary>
    public class IronMagnetEngine : BaseEngine, IIronMagnetEngine, IActiveMagnetsProvider
    {
        public List<IronMagnetBehaviour> ActiveMagnets { get; private set; }

        public IronMagnetEngine()
        {
            ActiveMagnets = new List<IronMagnetBehaviour>();
        }

        public IronMagnetBehaviour prefab;

        public void CreateMagnet(IronMagnetData data, Vector2 position)
        {
            IronMagnetBehaviour magnet = Instantiate(prefab, transform);
            magnet.gameObject.SetActive(true);
            magnet.transform.position = position;
            AttachBehaviourToData(data, magnet);
            // Applies the initial state, so a magnet created active is listed at once.
            UpdateMagnetState(data);
        }

        /// <summary>
        /// Only active magnets pull the iron bubbles.
        /// </summary>
        public void UpdateMagnetState(IronMagnetData data)
        {
            IronMagnetBehaviour magnet = GetBehaviourFromData(data);
            // Removing first keeps each magnet in the list at most once, however often its state
            // is updated.
            ActiveMagnets.Remove(magnet);
            if (data.state == IronMagnetState.Active)
            {
                ActiveMagnets.Add(magnet);
            }
            Debug.Log("Iron magnet at " + magnet.transform.position + " " + data.state);
        }
    }
}
