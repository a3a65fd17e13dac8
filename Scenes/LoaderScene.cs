// The first scene ("Loader"): the loading screen (LoadManager, its animation, text and error label), and the
// objects that outlive it: PurchaseHandler with the two cross-promotion ad banners.
using UnityEngine;

public static class LoaderScene
{
	public static void Create()
	{
		GameObject cam = Build.UIRoot("PurchaseHandler");
		GameObject purchases = cam.transform.parent.gameObject;
		Banner(cam, "AdBannerBHB", purchases, "AdBannerBHBPressed");
		Banner(cam, "AdBannerBHAE", purchases, "AdBannerBHAEPressed");
		purchases.Add<PurchaseHandler>(p => p.achCompletedTutorials = MenuScene.Achievement("completed_tutorials"));

		GameObject loader = Build.Root("Loader");
		loader.layer = Build.UILayer;
		Build.Anim(Build.Node(loader, "Anchor_BottomRight/Loading Puffer/Loading Puffer"), 12, 64.0f, 64.0f, true);
		GameObject text = Build.Node(loader, "Anchor_BottomRight/Loading Text");
		Build.Sprite(text, "loading_text").enabled = false;
		Build.Label(Build.Node(loader, "Anchor_Center/Label_Error"), "");
		loader.Add<LoadManager>();
	}

	static void Banner(GameObject parent, string name, GameObject target, string function)
	{
		GameObject banner = Build.Node(parent, name);
		Build.Sprite(banner, name);
		Build.Box(banner, 320.0f, 50.0f);
		banner.Send(target, function);
	}
}
