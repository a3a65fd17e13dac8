// Stand-in of the native ad banner: the call is printed; no ad is served.
using Headless;

public class BannerView
{
	public static void HideAds(bool hide)
	{
		Player.Print("BannerView.HideAds(" + hide + "): no ads served");
	}
}
