/*
 * Serializable logic record: an id and int references of flammable elements, empty by default.
 */
using System.Collections.Generic;
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class LitFireLogicConfig
    {
        public int id;
        public List<int> flammableRefs = new List<int>();
    }
}
