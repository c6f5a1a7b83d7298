using System;
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Loads the pigeon character for a level with pigeon houses.
    /// </summary>
    public class SetupPigeonHouseCharacterCommand : AsyncCommand
    {
        protected override IEnumerator Run()
        {
            throw new NotImplementedException("J24");
        }
    }
}
