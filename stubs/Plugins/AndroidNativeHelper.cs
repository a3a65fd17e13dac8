// Stand-in of the Java bridge of the Android build: "GetPrimaryAccount" answers this device's account name (the
// user running the game); "RefreshPurchases" asks the store, which restores nothing here.
using System;
using Headless;

public class AndroidNativeHelper
{
	public static string AndroidCallString(string command)
	{
		string answer = command == "GetPrimaryAccount" ? Environment.UserName : string.Empty;
		Player.Print("AndroidNativeHelper.AndroidCallString(" + command + "): " + answer);
		return answer;
	}

	public static void AndroidCall(string command)
	{
		Player.Print("AndroidNativeHelper.AndroidCall(" + command + "): the store restores nothing");
	}
}
