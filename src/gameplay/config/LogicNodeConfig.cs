/*
 * Serializable logic node record: an id and a requiresAllInputs flag, false by default.
 */
using System;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class LogicNodeConfig
    {
        public int id;
        public bool requiresAllInputs;
    }
}
