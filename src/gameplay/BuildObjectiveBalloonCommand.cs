/*
 * Sets up the level's objective balloon from the first entry in objectiveBalloons. Later entries
 * are ignored, and an empty list leaves the model and engine untouched. The model records the
 * balloon and its starting height, and the engine receives the balloon data with its transform.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildObjectiveBalloonCommand : BaseCommand
    {
        #region Injected Dependencies

        [Inject] public ObjectiveBalloonModel _objectiveBalloonModel { private get; set; }
        [Inject] public IObjectiveBalloonEngine _objectiveBalloonEngine { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig)
        {
            // we assume that there is only one balloon, so we take the first
            if (levelConfig.objectiveBalloons.Count > 0)
            {
                var objectiveBalloonConfig = levelConfig.objectiveBalloons[0];

                var setupStruct = new ObjectiveBalloonEngine.SetupBalloonVO();
                setupStruct.balloonData = new ObjectiveBalloonData { hasReachedTheTop = false };
                setupStruct.transformConfig = objectiveBalloonConfig.transform;

                // Ceil rounds toward positive infinity: y 3.2 gives 4 and y -1.5 gives -1.
                _objectiveBalloonModel.currentHighestHeight = (int)Mathf.Ceil(objectiveBalloonConfig.transform.pos.y);

                _objectiveBalloonModel.balloons.Add(setupStruct.balloonData);
                _objectiveBalloonEngine.Setup(setupStruct);
            }
        }
    }
}
