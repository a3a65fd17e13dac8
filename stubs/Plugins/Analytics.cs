// Stand-in of the analytics tracker: each event and view is printed; nothing is sent.
using Headless;

public class Analytics
{
	public static void TrackEvent(string category, string action, string label)
	{
		Player.Print("Analytics.TrackEvent(" + category + ", " + action + ", " + label + "): not sent");
	}

	public static void TrackView(string view)
	{
		Player.Print("Analytics.TrackView(" + view + "): not sent");
	}
}
