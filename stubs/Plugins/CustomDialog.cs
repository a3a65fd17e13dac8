// Stand-in of the native alert dialog with a link: the notice is printed.
using Headless;

public class CustomDialog
{
	public static void ShowLinkNotification(string title, string message, string yes, string no, string url)
	{
		Player.Print("CustomDialog.ShowLinkNotification(" + title + ", " + message + ", " + yes + ", " + no + ", " + url + ")");
	}
}
