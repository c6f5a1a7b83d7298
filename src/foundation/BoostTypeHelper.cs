/*
 * Exposes the three boost types, RemoveHinge, Fireball and BombRush, as a fixed ordered list
 * wrapped read-only so callers cannot add or remove entries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using alsanor.spiritbubbles.gameplay;


namespace alsanor.spiritbubbles.foundation
{
    public static class BoostTypeHelper
    {
        #region Fields

        public static readonly ReadOnlyCollection<BoostType> BOOST_TYPES = new List<BoostType>
        {
            BoostType.RemoveHinge,
            BoostType.Fireball,
            BoostType.BombRush
        }.AsReadOnly();

        #endregion
    }
}
