/*
 * Resets the objectives model to the level's objective type and goal, with zero progress. It then
 * runs the builder for that objective type, obtained from the command factory. Only the matching
 * builder runs, so collectibles and flammables enter the reference map only for levels of that
 * type. An objective type with no case here builds nothing extra.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildObjectiveCommand : BaseCommand
    {
        #region Injected Dependencies

        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public ObjectivesModel _objectivesModel { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            _objectivesModel.objectiveType = levelConfig.objectiveType;
            _objectivesModel.goal = levelConfig.objectiveGoal;
            _objectivesModel.progress = 0;

            switch (levelConfig.objectiveType)
            {
                case ObjectiveType.Balloon:
                    _commandFactory.Get<BuildObjectiveBalloonCommand>().Execute(levelConfig);
                    break;

                case ObjectiveType.Collectibles:
                    _commandFactory.Get<BuildObjectiveCollectiblesCommand>().Execute(levelConfig, referenceMap);
                    break;

                case ObjectiveType.Fire:
                    // The map field is passed by ref, so the fire builder writes its torch data
                    // straight into referenceMap.
                    _commandFactory.Get<BuildFireObjectiveCommand>().Execute(levelConfig, ref referenceMap.createdObjectiveFlammable);
                    break;

                case ObjectiveType.MineCart:
                    _commandFactory.Get<BuildMineCartObjectiveCommand>().Execute(levelConfig);
                    break;

                case ObjectiveType.PigeonHouse:
                    // The pigeon house builder reads bubbles from the reference map, so grid
                    // bubbles must already be built.
                    _commandFactory.Get<BuildPigeonHouseCommand>().Execute(levelConfig, referenceMap);
                    break;
            }
        }
    }
}
