using System;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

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

        public void CreateMagnet(IronMagnetData data, Vector2 position)
        {
            throw new NotImplementedException("J25");
        }
    }
}
