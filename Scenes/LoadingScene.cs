// The scene of every scene change ("Loading"): the tips screen, which shows one tip and loads the requested scene.
using UnityEngine;

public static class LoadingScene
{
	public static void Create()
	{
		GameObject root = Build.Root("TipsLoadScreen");
		root.layer = Build.UILayer;
		foreach (string child in new[] { "Common", "Tips_Carolina", "Tips_Johnny", "Tips_Mines" })
		{
			Build.Label(Build.Node(root, child), child == "Common" ? "LOADING..." : child.Replace("Tips_", "").ToUpper() + " TIP").gameObject.SetActiveRecursively(false);
		}
		root.Add<TipsLoadScreen>();
	}
}
