/*
 * Serializable container of a level's logic, held by LevelConfig.logic, with one list per block
 * kind, each starting empty so a new instance has no null lists. The entry types besides LogicLine
 * each carry an int id, and several refer to others by id: the hinge and power-up attractor
 * switches list grid group ids, and the story element switch holds a story element id. Ids within
 * one level's data therefore link these lists together, so changing an id means changing every
 * reference to it.
 */
using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// The level's scripting blocks, by kind. BuildLogicCommand makes one block per entry.
    /// </summary>
    [Serializable]
    public class LevelLogicConfig
    {
        public List<LogicLine> logicLines = new List<LogicLine>();
        public List<GridGroupConfig> gridGroups = new List<GridGroupConfig>();
        public List<LogicNodeConfig> logicNodes = new List<LogicNodeConfig>();
        public List<CannonRuleOverwriteSwitchConfig> cannonRuleOverwriteSwitches = new List<CannonRuleOverwriteSwitchConfig>();
        public List<PowerUpAttractorSwitchConfig> powerUpAttractorSwitches = new List<PowerUpAttractorSwitchConfig>();
        public List<HingeAttractorSwitchConfig> hingeAttractorSwitches = new List<HingeAttractorSwitchConfig>();
        public List<LogicTriggerConfig> logicTriggers = new List<LogicTriggerConfig>();
        public List<TutorialLogicConfig> tutorialLogics = new List<TutorialLogicConfig>();
        public List<TrackFunnelLogicConfig> trackFunnelLogics = new List<TrackFunnelLogicConfig>();
        public List<GameplayStoryElementSwitchConfig> storyElementSwitches = new List<GameplayStoryElementSwitchConfig>();
        public List<LitFireLogicConfig> litFireLogics = new List<LitFireLogicConfig>();
        public List<BlockInputSwitchConfig> blockInputSwitches = new List<BlockInputSwitchConfig>();
        public List<ObjectiveBalloonTriggerConfig> objectiveBalloonTriggers = new List<ObjectiveBalloonTriggerConfig>();
    }
}
