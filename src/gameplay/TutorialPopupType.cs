/*
 * Members have no explicit values, so each is numbered by position, from 0 for MatchThree to 14
 * for PigeonHouseHinge. Inserting or reordering members changes any number stored elsewhere.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum TutorialPopupType
    {
        MatchThree,
        BubbleBounce,
        ChainReaction,
        GoldenHinge,
        Collectible,
        Companion,
        ObjectiveBalloonBlock,
        ObjectiveBalloonBounce,
        ObjectiveFire,
        RemoveHingeBoost,
        FireballBoost,
        BombRushBoost,
        Hinge,
        PigeonHouseDestruction,
        PigeonHouseHinge
    }
}
