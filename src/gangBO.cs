/// <summary>
/// One gang row of a leaderboard (LeaderBoard.ListGang); the server sends no fields the game reads.
/// </summary>
public class gangBO
{
}
