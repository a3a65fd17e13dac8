// The host's side of the engine stand-in (what the Unity player itself does): reset, choose the platform and
// device, register and load scenes, run frames, set input, quit, and the screen output. Kept apart from the
// UnityEngine surface that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Headless
{
	public static class Player
	{
		public static TextWriter Output { get { return Runtime.output; } set { Runtime.output = value; } }
		public static int Exceptions { get { return Runtime.exceptionCount; } }
		public static bool QuitRequested { get { return Runtime.quitRequested; } }

		public static void RegisterScene(string name, Action build) { Runtime.scenes[name] = build; }

		// A fresh player: no objects, time 0, no input, the given data folder, platform and device.
		public static void Reset(string dataPath, int seed, RuntimePlatform platform, int cores, int shaderLevel)
		{
			Runtime.Reset();
			UnityEngine.Time.Reset();
			UnityEngine.Input.Reset();
			UnityEngine.Screen.Reset();
			UnityEngine.Physics.Reset();
			UnityEngine.Random.seed = seed;
			Application.persistentDataPath = dataPath;
			Application.platform = platform;
			Application.targetFrameRate = 30;
			SystemInfo.processorCount = cores;
			SystemInfo.graphicsShaderLevel = shaderLevel;
			Directory.CreateDirectory(dataPath);
		}

		public static void LoadLevel(string name) { Runtime.BuildScene(name); }

		public static void RunFrame() { Runtime.Frame(); }

		public static void Press(string name) { UnityEngine.Input.Press(name); }
		public static void Release(string name) { UnityEngine.Input.Release(name); }
		public static void Touch(int finger, Vector2 position, TouchPhase phase) { UnityEngine.Input.Touch(finger, position, phase); }
		public static void Orient(DeviceOrientation orientation) { UnityEngine.Input.deviceOrientation = orientation; }
		public static void Tilt(Vector3 acceleration) { UnityEngine.Input.acceleration = acceleration; }

		// OnApplicationQuit on every script, as the player does when it closes.
		public static void Quit() { Runtime.Quit(); }

		// A prefab: an object kept out of the scene, never woken or updated, only instantiated.
		public static void MakeAsset(GameObject go) { Runtime.MakeAsset(go); }

		public static void Print(string line) { Runtime.Print(line); }

		public static string PathOf(Transform t) { return t.Path(); }

		// The object at the exact path from its root, active or not.
		public static GameObject FindPath(string path)
		{
			string p = path.TrimStart('/');
			int slash = p.IndexOf('/');
			string first = slash < 0 ? p : p.Substring(0, slash);
			foreach (GameObject root in Runtime.roots.ToArray())
			{
				if (root.destroyed || root.name != first) continue;
				if (slash < 0) return root;
				Transform t = root.transform.Find(p.Substring(slash + 1));
				if (t != null) return t.gameObject;
			}
			return null;
		}
	}
}
