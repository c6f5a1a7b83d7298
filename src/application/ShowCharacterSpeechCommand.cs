/*
 * Shows a character speech scene. Under an input lock, it first loads the character's tutorial
 * spine asset if the character's description names one. It then shows
 * CharacterSpeechFullScreenRoot through ShowNonModalTutorialSceneCommand, and its callback
 * configures the root and sets its z index before the scene opens. The returned coroutine finishes
 * only after the speech scene has been closed and destroyed.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ShowCharacterSpeechCommand : BaseAsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }
        [Inject]
        public ContentService _contentService { private get; set; }
        [Inject]
        public ICharacterDescriptionsConfig characterDescriptionsConfig { private get; set; }
        [Inject]
        public IBlockInputEngine _blockInputEngine { private get; set; }

        public Coroutine ExecuteAsync(CharacterType characterType, string speechKey, bool isFacingRight = true)
        {
            return StartCoroutine(Run(characterType, speechKey, isFacingRight));
        }

        private IEnumerator Run(CharacterType characterType, string speechKey, bool isFacingRight)
        {
            var blockToken = _blockInputEngine.LockInput("loading character asset bundle");

            SpineCharacterWrapper spineCharacter = null;
            var characterId = characterDescriptionsConfig.GetDescriptionForType(characterType).tutorialSpeechSpineCharacterId;
            // A null or empty id skips loading, so spineCharacter stays null and the root shows
            // its scene character unchanged.
            if (string.IsNullOrEmpty(characterId) == false)
            {
                var characterLoadOperation = _contentService.GetGeneralContentLoader()
                    .LoadSpineCharacter(characterId);
                yield return characterLoadOperation.Await();
                spineCharacter = characterLoadOperation.GetResult();
            }

            // Input is released here because the show command locks input itself while it loads,
            // opens and closes the scene.
            _blockInputEngine.UnlockInput(blockToken);

            // The callback runs after the scene has loaded hidden, with alpha 0, and before Open,
            // so the configuration is in place when the scene appears.
            yield return _commandFactory.Get<ShowNonModalTutorialSceneCommand<CharacterSpeechFullScreenRoot>>().ExecuteAsync(root =>
            {
                root.Configure(new CharacterSpeechFullScreenRoot.Data()
                {
                    characterType = characterType,
                    speechKey = speechKey,
                    isFacingRight = isFacingRight,
                    spineCharacter = spineCharacter,
                });
                
                var canvasIndex = CharacterSpeechFullScreenRoot.CANVAS_Z_INDEX;
                root.SetZIndex(canvasIndex);
            });
        }
    }
}
