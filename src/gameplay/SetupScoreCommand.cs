/*
 * Resets ScoreModel's score and combo to zero for a fresh start.
 */
using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class SetupScoreCommand : BaseCommand
    {
        [Inject] public ScoreModel _scoreModel { private get; set; }

        public void Execute()
        {
            _scoreModel.score = 0;
            _scoreModel.combo = 0;
        }
    }
}
