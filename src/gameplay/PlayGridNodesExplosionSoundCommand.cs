/*
 * Plays the bubbles explosion sound effect through PlaySoundCommand, with a pitch derived from
 * ScoreModel.combo.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// One explosion sound per explosion, pitched up with the combo.
    /// </summary>
    public class PlayGridNodesExplosionSoundCommand : BaseNoAllocCommand
    {
        private const float PITCH_STEP_PER_COMBO = 0.1f;
        private const int MAX_PITCHED_COMBO = 5;

        [Inject] public ScoreModel _scoreModel { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(ExplodeGridNodesEffectData effectData)
        {
            // Pitch rises 0.1 per combo and is capped at combo 5: combo 0 gives 1.0, combo 3 gives
            // 1.3, and combo 8 gives 1.5.
            float pitch = 1f + PITCH_STEP_PER_COMBO * Mathf.Min(_scoreModel.combo, MAX_PITCHED_COMBO);
            _gameplayNoAllocCommands.PlaySoundCommand.Execute(new PlaySoundCommand.Data().ConfigureAsSFX(Sounds.Gameplay.BUBBLES_EXPLOSION, 1f, pitch));
        }
    }
}
