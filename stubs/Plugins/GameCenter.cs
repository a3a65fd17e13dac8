// Stand-in of Game Center: the player is not signed in.
using Headless;

public class GameCenter
{
	public static void StartGameCenter()
	{
		Player.Print("GameCenter.StartGameCenter(): not signed in");
	}
}
