/// <summary>
/// The shape a leaderboard entry is decoded into: a score and its user's name and id.
/// </summary>
public class UserScore
{
	public int score;
	public ScoreUser user;

	public class ScoreUser
	{
		public string name;
		public string id;
	}
}
