/// <summary>
/// Holds the high-score leaderboard identifier as a string constant.
/// </summary>
public static class Beethoven 
{
	public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID";

}
