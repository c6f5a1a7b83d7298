/*
 * Per-level feature switches listed in LevelConfig.levelFeatureOverrides; SkipObjectiveDialog is
 * the only one.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public enum LevelFeatureOverride
    {
        SkipObjectiveDialog
    }
}
