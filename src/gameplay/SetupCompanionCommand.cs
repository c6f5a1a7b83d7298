using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sets up the companion chosen for the level.
    /// </summary>
    public class SetupCompanionCommand : BaseAsyncCommand
    {
        [Inject] public ContentService _contentService { private get; set; }
        [Inject] public ICompanionEngine _companionEngine { private get; set; }

        public Coroutine ExecuteAsync(LevelConfig levelConfig, string companionId)
        {
            return StartCoroutine(Run(levelConfig, companionId));
        }

        /// <summary>
        /// Only a level with a designated companion shows the city's companion; elsewhere it stays hidden.
        /// </summary>
        private IEnumerator Run(LevelConfig levelConfig, string companionId)
        {
            SpineCharacterWrapper character = null;
            if (levelConfig.designatedCompanion != Companion.None && !string.IsNullOrEmpty(companionId))
            {
                var loadOperation = _contentService.GetGeneralContentLoader().LoadSpineCharacter(companionId);
                yield return loadOperation.Await();
                character = loadOperation.GetResult();
            }
            _companionEngine.Setup(character);
        }
    }
}
