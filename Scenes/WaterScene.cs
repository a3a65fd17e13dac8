// The sea of the menu and of the game: the water object with its front and back wave meshes and the ambient
// wave prefab that it instantiates twice.
using UnityEngine;

public static class WaterScene
{
	static void Waves(GameObject water)
	{
		GameObject wave = Build.Node(water, "wave");
		wave.Add<MeshRenderer>(r => r.sharedMaterial = new Material(Shader.Find("Waves/Water")));
		wave.Add<MeshFilter>(f => f.sharedMesh = Build.Strip(32, 3000.0f));
		GameObject back = Build.Node(water, "waveBack").At(60.0f, 10.0f, -1.0f);
		back.Add<MeshRenderer>(r => r.sharedMaterial = new Material(Shader.Find("Waves/Water")));
		back.Add<MeshFilter>(f => f.sharedMesh = Build.Strip(32, 3000.0f));
	}

	public static void MenuWater()
	{
		GameObject prefab = Build.Prefab("AmbientWaveFE");
		prefab.Add<AmbientWaveFE>();
		GameObject water = Build.Root("Water");
		Waves(water);
		water.Add<WaterFE>().Set("wave", prefab.GetComponent<AmbientWaveFE>());
	}

	public static Water GameWater()
	{
		GameObject prefab = Build.Prefab("AmbientWave");
		prefab.Add<AmbientWave>();
		GameObject water = Build.Root("Water");
		Waves(water);
		return water.Add<Water>().Set("wave", prefab.GetComponent<AmbientWave>());
	}
}
