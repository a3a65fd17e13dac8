// The game's scenes, as the build settings list them; the first one is loaded at start.
using Headless;

public static class Game
{
	public const string FirstScene = "Loader";

	public static void RegisterScenes()
	{
		Player.RegisterScene("Loader", LoaderScene.Create);
		Player.RegisterScene("Scene01", MenuScene.Create);
		Player.RegisterScene("Loading", LoadingScene.Create);
		Player.RegisterScene("Tutorial", TutorialScene.Create);
		Player.RegisterScene("Waves", WavesScene.Create);
	}
}
