/*
 * Extension methods classifying a HingeType: Golden and GoldenHelicopter count as golden,
 * Helicopter and GoldenHelicopter as helicopter, so GoldenHelicopter answers true to both and None
 * and Normal to neither.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public static class HingeTypeHelper
    {
        public static bool IsHingeTypeGolden(this HingeType hingeType)
        {
            return hingeType == HingeType.Golden || hingeType == HingeType.GoldenHelicopter;
        }

        public static bool IsHingeTypeHelicopter(this HingeType hingeType)
        {
            return hingeType == HingeType.Helicopter || hingeType == HingeType.GoldenHelicopter;
        }
    }
}
