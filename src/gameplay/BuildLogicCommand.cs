/*
 * Builds a level's logic layer. A LogicLineDeserializer reads the level config, and its logic
 * lines go into the logic model. Each logic config is then turned into a block that is created,
 * injected and set up with that deserializer. Grid groups are built first and recorded by id, so
 * that the power-up and hinge attractor switches can look them up. Some blocks use elements built
 * earlier through the reference mapping, and only some block kinds are kept in the logic model.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildLogicCommand : BaseCommand
    {
        #region Injected Dependencies

        [Inject] public LogicModel _logicModel { private get; set; }
        [Inject] public IInjectionBinder _injectionBinder { private get; set; }

        #endregion

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMapping)
        {
            LogicLineDeserializer logicLineDeserializer = new LogicLineDeserializer(levelConfig);
            // Logic lines are stored before any block's Setup runs.
            _logicModel.logicLines = logicLineDeserializer.LogicLines;

            // Track all grid group blocks that are created
            var dependencyMap = new Dictionary<int, GridGroupBlock>();

            // Create all grid groups, initialize them and add them to the model
            foreach (var gridGroupConfig in levelConfig.logic.gridGroups)
            {
                var block = CreateBlock<GridGroupBlock>();
                // Grid groups take the bubbles and collectibles built earlier, so those builders
                // must run first.
                block.Setup(gridGroupConfig, logicLineDeserializer, referenceMapping.createdBubbles, referenceMapping.createdCollectibles);
                _logicModel.gridGroups.Add(block);

                // A repeated grid group id replaces the earlier block in the map, but both blocks
                // stay in the model list.
                dependencyMap[gridGroupConfig.id] = block;
            }

            // Create all logic nodes, initialize them and add them to the model
            foreach (var nodeConfig in levelConfig.logic.logicNodes)
            {
                var block = CreateBlock<LogicNodeBlock>();
                block.Setup(nodeConfig, logicLineDeserializer);
                _logicModel.logicNodes.Add(block);
            }

            foreach (var switchConfig in levelConfig.logic.cannonRuleOverwriteSwitches)
            {
                var block = CreateBlock<CannonRuleOverwriteSwitchBlock>();
                block.Setup(switchConfig, logicLineDeserializer);
                _logicModel.cannonRuleOverwriteSwitches.Add(block);
            }

            foreach (var attractorSwitch in levelConfig.logic.powerUpAttractorSwitches)
            {
                var block = CreateBlock<PowerUpAttractorSwitchBlock>();
                // The dependency map is complete here, because every grid group was created in the
                // loop above.
                block.Setup(attractorSwitch, logicLineDeserializer, dependencyMap);
                _logicModel.powerUpAttractorSwitches.Add(block);
            }

            foreach (var attractorSwitch in levelConfig.logic.hingeAttractorSwitches)
            {
                var block = CreateBlock<HingeAttractorSwitchBlock>();
                block.Setup(attractorSwitch, logicLineDeserializer, dependencyMap);
                _logicModel.hingeAttractorSwitches.Add(block);
            }

            foreach (var triggerConfig in levelConfig.logic.logicTriggers)
            {
                var block = CreateBlock<LogicTriggerBlock>();
                block.Setup(triggerConfig, logicLineDeserializer);
                _logicModel.triggers.Add(block);
            }

            foreach (var tutorialConfig in levelConfig.logic.tutorialLogics)
            {
                var block = CreateBlock<TutorialLogicBlock>();
                // Tutorial, track funnel, story element switch, block input switch and objective
                // balloon trigger blocks are set up but not added to any model list here.
                block.Setup(tutorialConfig, logicLineDeserializer);
            }

            foreach (var trackFunnelConfig in levelConfig.logic.trackFunnelLogics)
            {
                var block = CreateBlock<TrackFunnelLogicBlock>();
                block.Setup(trackFunnelConfig, logicLineDeserializer);
            }

            foreach (var gameplayStoryElementSwitchConfig in levelConfig.logic.storyElementSwitches)
            {
                var block = CreateBlock<GameplayStoryElementSwitchBlock>();
                // Story element switches read the story elements that the story element builder
                // wrote into the reference mapping.
                block.Setup(gameplayStoryElementSwitchConfig, logicLineDeserializer, referenceMapping.createdStoryElements);
            }

            foreach (var litFireLogicConfig in levelConfig.logic.litFireLogics)
            {
                var block = CreateBlock<LitFireLogicBlock>();
                // Lit-fire logic reads the torch data that the fire objective builder stored by
                // torch id.
                block.Setup(litFireLogicConfig, logicLineDeserializer, referenceMapping.createdObjectiveFlammable);
                _logicModel.litFireLogics.Add(block);
            }

            foreach (var blockInputSwitchConfig in levelConfig.logic.blockInputSwitches)
            {
                var block = CreateBlock<BlockInputSwitchBlock>();
                block.Setup(blockInputSwitchConfig, logicLineDeserializer);
            }

            foreach (var objectiveBalloonTriggerConfig in levelConfig.logic.objectiveBalloonTriggers)
            {
                var block = CreateBlock<ObjectiveBalloonTriggerLogicBlock>();
                block.Setup(objectiveBalloonTriggerConfig, logicLineDeserializer);
            }
        }

        /// <summary>
        /// T needs a public parameterless constructor. Injection fills the block's [Inject] members
        /// before the caller runs Setup, so Setup can already use them.
        /// </summary>
        private T CreateBlock<T>() where T : class, new()
        {
            T block = new T();
            _injectionBinder.injector.Inject(block);
            return block;
        }
    }
}
