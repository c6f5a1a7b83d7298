/*
 * Loads the Spine character with the fixed id PIGEON_CHARACTER_ID through the general content
 * loader, waits for the load, then hands the result to PigeonHouseEngine.SetupCharacter.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Loads the pigeon character for a level with pigeon houses.
    /// </summary>
    public class SetupPigeonHouseCharacterCommand : AsyncCommand
    {
        private const string PIGEON_CHARACTER_ID = "Pigeon";

        [Inject] public ContentService _contentService { private get; set; }
        [Inject] public IPigeonHouseEngine _pigeonHouseEngine { private get; set; }

        protected override IEnumerator Run()
        {
            var loadOperation = _contentService.GetGeneralContentLoader().LoadSpineCharacter(PIGEON_CHARACTER_ID);
            yield return loadOperation.Await();
            // The engine receives the character only after Await finishes, so code that waits on
            // this command finds the pigeon already set up.
            _pigeonHouseEngine.SetupCharacter(loadOperation.GetResult());
        }
    }
}
