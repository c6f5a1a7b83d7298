/*
 * Holds the achievement identifiers as compile-time string constants, which can be passed to
 * IAchievementsService.Unlock instead of typed literals. Each value is its member name prefixed
 * with "ACHIEVEMENT_ID_". For example, FINISH_LEVEL_01 becomes "ACHIEVEMENT_ID_FINISH_LEVEL_01".
 * Because const values are inlined into callers when they compile, changing a value has no effect
 * on other assemblies until they are rebuilt.
 */
namespace alsanor.spiritbubbles
{
   public static class AchievementID
   {
      /// <summary>
      /// There are nine level milestones: 01, then 10 through 80 in steps of ten.
      /// </summary>
      public const string FINISH_LEVEL_01 = "ACHIEVEMENT_ID_FINISH_LEVEL_01";
      public const string FINISH_LEVEL_10 = "ACHIEVEMENT_ID_FINISH_LEVEL_10";
      public const string FINISH_LEVEL_20 = "ACHIEVEMENT_ID_FINISH_LEVEL_20";
      public const string FINISH_LEVEL_30 = "ACHIEVEMENT_ID_FINISH_LEVEL_30";
      public const string FINISH_LEVEL_40 = "ACHIEVEMENT_ID_FINISH_LEVEL_40";
      public const string FINISH_LEVEL_50 = "ACHIEVEMENT_ID_FINISH_LEVEL_50";
      public const string FINISH_LEVEL_60 = "ACHIEVEMENT_ID_FINISH_LEVEL_60";
      public const string FINISH_LEVEL_70 = "ACHIEVEMENT_ID_FINISH_LEVEL_70";
      public const string FINISH_LEVEL_80 = "ACHIEVEMENT_ID_FINISH_LEVEL_80";
      public const string BUILD_FIRST_RESTAURANT = "ACHIEVEMENT_ID_BUILD_FIRST_RESTAURANT";
      public const string BUILD_FIRST_MONUMENT = "ACHIEVEMENT_ID_BUILD_FIRST_MONUMENT";
      public const string BUILD_FIRST_FACTORY = "ACHIEVEMENT_ID_BUILD_FIRST_FACTORY";
      public const string MAKE_TRADE = "ACHIEVEMENT_ID_MAKE_TRADE";
      /// <summary>
      /// There is one ID per suffix SF, PA and HK. The same three suffixes recur in the
      /// beat-all-tiers group below.
      /// </summary>
      public const string BUILD_ALL_LANDMARKS_SF = "ACHIEVEMENT_ID_BUILD_ALL_LANDMARKS_SF";
      public const string BUILD_ALL_LANDMARKS_PA = "ACHIEVEMENT_ID_BUILD_ALL_LANDMARKS_PA";
      public const string BUILD_ALL_LANDMARKS_HK = "ACHIEVEMENT_ID_BUILD_ALL_LANDMARKS_HK";
      /// <summary>
      /// FIRST is not one of the SF, PA and HK suffixes used by the three IDs after it.
      /// </summary>
      public const string BEAT_ALL_TIERS_FIRST = "ACHIEVEMENT_ID_BEAT_ALL_TIERS_FIRST";
      public const string BEAT_ALL_TIERS_SF = "ACHIEVEMENT_ID_BEAT_ALL_TIERS_SF";
      public const string BEAT_ALL_TIERS_PA = "ACHIEVEMENT_ID_BEAT_ALL_TIERS_PA";
      public const string BEAT_ALL_TIERS_HK = "ACHIEVEMENT_ID_BEAT_ALL_TIERS_HK";
      public const string BEAT_WITH_ZERO = "ACHIEVEMENT_ID_BEAT_WITH_ZERO";
      /// <summary>
      /// The unlock IDs each name a single item. TOMATOES_10K sits between them without the UNLOCK
      /// prefix.
      /// </summary>
      public const string UNLOCK_POCKETS = "ACHIEVEMENT_ID_UNLOCK_POCKETS";
      public const string UNLOCK_POODLE = "ACHIEVEMENT_ID_UNLOCK_POODLE";
      public const string UNLOCK_PANDA = "ACHIEVEMENT_ID_UNLOCK_PANDA";
      public const string TOMATOES_10K = "ACHIEVEMENT_ID_TOMATOES_10K";
      public const string UNLOCK_FIREBALL = "ACHIEVEMENT_ID_UNLOCK_FIREBALL";
      public const string UNLOCK_PIGEONS = "ACHIEVEMENT_ID_UNLOCK_PIGEONS";
   }
}
