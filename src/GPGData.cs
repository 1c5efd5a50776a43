/// <summary>
/// String constants for the Play Games achievement IDs for run distances and for the scores
/// leaderboard ID. They are not declared in distance order, so refer to them by name.
/// </summary>
public static class GPGData
{
	public const string achievement_run_distance_4000 = "ACHIEVEMENT_ID_RUN_DISTANCE_4000";
	public const string achievement_run_distance_1000 = "ACHIEVEMENT_ID_RUN_DISTANCE_1000";
	public const string achievement_run_distance_5000 = "ACHIEVEMENT_ID_RUN_DISTANCE_5000";
	public const string achievement_run_distance_2000 = "ACHIEVEMENT_ID_RUN_DISTANCE_2000";
	public const string leaderboard_hipster_park_scores = "LEADERBOARD_ID_SCORES";
	public const string achievement_run_distance_3000 = "ACHIEVEMENT_ID_RUN_DISTANCE_3000";
}
