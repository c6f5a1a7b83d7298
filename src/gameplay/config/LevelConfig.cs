/*
 * Serializable description of a whole level: objective, shot count, companion, colour weighting,
 * cannon rules, lists of every placed element and the level logic. Every list field and logic
 * start non-null, so a newly built instance has no null collections. The two members with
 * behaviour derive from these fields: LevelHeight from the highest grid row among grid-placed
 * elements, and ValidateVersion by comparing the stored version with LEVEL_CONFIG_VERSION.
 */
using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// One level as stored in a city's levels bundle or in an inline "!!!JSON:" level. The
    /// misspelt levelColorGroupProbabilties is the name the level data uses.
    /// </summary>
    [Serializable]
    public class LevelConfig
    {
        /// <summary>
        /// The newest format this code reads; ValidateVersion accepts any stored version up to and
        /// including it.
        /// </summary>
        public const int LEVEL_CONFIG_VERSION = 1;

        /// <summary>
        /// Format version stored with the level; a config built in code keeps 0, which
        /// ValidateVersion accepts.
        /// </summary>
        public int version;
        public ObjectiveType objectiveType;
        public int objectiveGoal;
        public int numberOfShots;
        public Companion designatedCompanion;
        public List<LevelFeatureOverride> levelFeatureOverrides = new List<LevelFeatureOverride>();
        /// <summary>
        /// Unlike the list fields, this array and cannonSpawningRules have no initializer and stay
        /// null unless set.
        /// </summary>
        public float[] levelColorGroupProbabilties;
        public CannonSpawningRuleConfig[] cannonSpawningRules;

        public List<BubbleConfig> bubbles = new List<BubbleConfig>();
        public List<IronBubbleConfig> ironBubbles = new List<IronBubbleConfig>();
        public List<IronMagnetConfig> ironMagnets = new List<IronMagnetConfig>();
        public List<StickyBubbleConfig> stickyBubbles = new List<StickyBubbleConfig>();
        public List<SpikesConfig> spikes = new List<SpikesConfig>();
        public List<BouncerConfig> bouncers = new List<BouncerConfig>();
        public List<StringBouncerConfig> stringBouncers = new List<StringBouncerConfig>();
        public List<LiftingBalloonConfig> liftingBalloons = new List<LiftingBalloonConfig>();
        public List<RopeConfig> ropes = new List<RopeConfig>();
        public List<GameplayStoryElementConfig> storyElements = new List<GameplayStoryElementConfig>();
        public List<TurbineConfig> turbines = new List<TurbineConfig>();
        public List<TorchConfig> torches = new List<TorchConfig>();
        public List<TorchRoomDelimiterConfig> torchRoomDelimiters = new List<TorchRoomDelimiterConfig>();
        public List<MineCartWaypointConfig> mineCartWaypoints = new List<MineCartWaypointConfig>();
        public List<ObjectiveBalloonConfig> objectiveBalloons = new List<ObjectiveBalloonConfig>();
        public List<ObjectiveCollectibleConfig> objectiveCollectibles = new List<ObjectiveCollectibleConfig>();
        public List<PigeonHouseConfig> pigeonHouses = new List<PigeonHouseConfig>();
        public LevelLogicConfig logic = new LevelLogicConfig();

        /// <summary>
        /// Height of the level's playfield, the top the camera may scroll to.
        /// </summary>
        public float LevelHeight
        {
            get
            {
                // Starts at 0, so rows below 0 never lower the result and a level with no
                // grid-placed elements uses row 0.
                int topRow = 0;
                // Only elements placed by grid row count; magnets, bouncers, balloons and other
                // transform-placed elements never raise the height. A list set to null here throws
                // NullReferenceException. Example: bubbles at gridY 3 and 7 and a pigeon house at
                // gridY 9 give topRow 9.
                bubbles.ForEach(b => topRow = Math.Max(topRow, b.gridY));
                ironBubbles.ForEach(b => topRow = Math.Max(topRow, b.gridY));
                stickyBubbles.ForEach(b => topRow = Math.Max(topRow, b.gridY));
                objectiveCollectibles.ForEach(c => topRow = Math.Max(topRow, c.gridY));
                pigeonHouses.ForEach(h => topRow = Math.Max(topRow, h.gridY));
                // One CELL_SIZE is added to the world y of the top row; with topRow 9 the result
                // is HexGrid.RowToWorldY(9) + HexGrid.CELL_SIZE.
                return HexGrid.RowToWorldY(topRow) + HexGrid.CELL_SIZE;
            }
        }

        /// <summary>
        /// Refuses a level saved by a newer editor than this game reads.
        /// </summary>
        public void ValidateVersion()
        {
            // Only newer versions fail: with LEVEL_CONFIG_VERSION 1, a stored version 2 throws
            // "Level config version 2 is newer than 1", while 0, 1 and negative values pass.
            if (version > LEVEL_CONFIG_VERSION)
            {
                throw new UnityEngine.UnityException("Level config version " + version + " is newer than " + LEVEL_CONFIG_VERSION);
            }
        }
    }
}
