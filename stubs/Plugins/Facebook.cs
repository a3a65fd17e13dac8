// Stand-in of the Facebook SDK: the player is not signed in; each call is printed.
using Headless;

public class Facebook
{
	public static bool IsSessionValid()
	{
		Player.Print("Facebook.IsSessionValid(): false");
		return false;
	}

	public static void LoginFacebook(bool allowUI)
	{
		Player.Print("Facebook.LoginFacebook(" + allowUI + "): not signed in");
	}

	public static void PostToWall(string message)
	{
		Player.Print("Facebook.PostToWall(" + message + "): not signed in");
	}
}
