/// <summary>
/// Holds one string constant used as an achievement identifier.
/// </summary>
public static class GooglePlayGamesConstants {
	public const string achievement_compete_map_1 = "ACHIEVEMENT_ID_PLACEHOLDER";
}
