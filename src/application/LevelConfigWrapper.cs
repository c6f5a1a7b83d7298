using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Asset of a city's levels bundle that carries one LevelConfig, named after the level.
    /// </summary>
    public class LevelConfigWrapper : ScriptableObject
    {
        public LevelConfig levelConfig;
    }
}
