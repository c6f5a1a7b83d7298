/*
 * Command kinds with explicit numbers, so each keeps its value if members are reordered.
 * [Serializable] marks the type for serialization.
 */
using System;

namespace alsanor.spiritbubbles.application
{
    [Serializable]
    public enum SbsCommandType
    {
        /// <summary>
        /// None is 0, the value of an unset or zero-initialized command type.
        /// </summary>
        None = 0,
        AddMessage = 1,
        AddCoins = 2,
        SetLives = 3,
        AddLives = 4,
        UnlockLevel = 5,
        ResetPlayer = 6,
        AddResource = 7,
        UnlockExtendedLives = 8,
        TriggerRateScreen = 9,
        SetCitiesUnlocked = 10
    }
}
