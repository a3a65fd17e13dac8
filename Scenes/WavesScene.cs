using UnityEngine;

public static class WavesScene
{
	public static void Create()
	{
	}
}
