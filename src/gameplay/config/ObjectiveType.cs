/*
 * Level objective kinds; Balloon, value 0, is the default of LevelConfig.objectiveType.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public enum ObjectiveType
    {
        Balloon,
        Collectibles,
        Fire,
        MineCart,
        PigeonHouse,
        GoldenHinges
    }
}
