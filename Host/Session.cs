// The player's part: starts the game from its first scene on a fresh engine, runs frames, delivers the input of
// the commands (keys and buttons, taps on widgets, sliders, the device's orientation and tilt), prints what is on
// screen, and quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Headless;
using UnityEngine;

public sealed class Session
{
	public sealed class Options
	{
		public RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public int Seed;
		public string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".superwavessurvivor");
		public int Cores = Environment.ProcessorCount;
		public int ShaderLevel = 20;
		public string InputFile;
	}

	readonly Options options;
	bool ended;

	public Session(Options options, TextWriter output)
	{
		this.options = options;
		Player.Output = output;
		Player.Reset(options.DataPath, options.Seed, options.Platform, options.Cores, options.ShaderLevel);
		Game.RegisterScenes();
		Player.LoadLevel(Game.FirstScene);
	}

	bool Mobile { get { return options.Platform == RuntimePlatform.Android || options.Platform == RuntimePlatform.IPhonePlayer; } }

	// Runs every command of the input, then quits.
	public void Run(TextReader input)
	{
		string line;
		while (!ended && (line = input.ReadLine()) != null)
		{
			Execute(line);
		}
		Quit();
	}

	public void Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#") || ended)
		{
			return;
		}
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait": Wait(int.Parse(arg)); break;
			case "click": Click(arg); break;
			case "press": Press(arg, true); break;
			case "release": Press(arg, false); break;
			case "slide": Slide(arg); break;
			case "orient": Player.Orient((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), arg)); break;
			case "tilt": Player.Tilt(Vector(arg)); break;
			case "show": Show(arg); break;
			case "quit": Quit(); break;
			default: Console.Error.WriteLine("unknown command: " + line); break;
		}
	}

	public void Wait(int frames)
	{
		for (int i = 0; i < frames && !ended; i++)
		{
			Player.RunFrame();
			if (Player.QuitRequested)
			{
				Quit();
			}
		}
	}

	public void Quit()
	{
		if (ended)
		{
			return;
		}
		ended = true;
		Player.Quit();
	}

	// The widget at the path, or null (with the reason on the error output) when it can't take a touch now.
	GameObject Target(string path)
	{
		GameObject go = Player.FindPath(path);
		string blocked = UICamera.Blocked(go);
		if (blocked != null)
		{
			Console.Error.WriteLine(path + ": " + blocked);
			return null;
		}
		return go;
	}

	void Touch(TouchPhase phase)
	{
		if (Mobile)
		{
			Player.Touch(0, new Vector2(Screen.width * 0.5f, Screen.height * 0.5f), phase);
		}
	}

	void Click(string path)
	{
		GameObject go = Target(path);
		if (go != null)
		{
			Touch(TouchPhase.Ended);
			Player.Press("Mouse0");
			Player.Release("Mouse0");
			UICamera.Click(go);
		}
	}

	// A key or virtual button by name; with a path, a widget held down or let go.
	void Press(string name, bool down)
	{
		if (!name.Contains("/"))
		{
			if (down) Player.Press(name); else Player.Release(name);
			return;
		}
		GameObject go = Target(name);
		if (go == null)
		{
			return;
		}
		Touch(down ? TouchPhase.Began : TouchPhase.Ended);
		UICamera.Press(go, down);
		if (!down)
		{
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	void Slide(string arg)
	{
		int space = arg.LastIndexOf(' ');
		GameObject go = Player.FindPath(arg.Substring(0, space));
		UISlider slider = go != null ? go.GetComponentInChildren<UISlider>() : null;
		if (slider != null && Target(Player.PathOf(slider.transform)) != null)
		{
			slider.sliderValue = float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture);
		}
	}

	static Vector3 Vector(string arg)
	{
		float[] v = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(v[0], v[1], v[2]);
	}

	// An object of the world (outside the interfaces), the boat say: how far it is turned. Then the widgets under
	// the path that are on screen: active, enabled, not transparent and not scaled to nothing.
	void Show(string path)
	{
		GameObject go = Player.FindPath(path);
		if (go != null && go.activeInHierarchy && go.transform.root.GetComponentsInChildren<UICamera>(true).Length == 0)
		{
			Player.Print("show " + path + string.Format(CultureInfo.InvariantCulture, ": turned {0:0.0} degrees", Mathf.DeltaAngle(0.0f, go.transform.eulerAngles.z)));
		}
		var shown = go == null ? new UIWidget[0] : go.GetComponentsInChildren<UIWidget>().Where(w => w.enabled && w.color.a > 0.0f && w.transform.lossyScale.x != 0.0f).ToArray();
		if (shown.Length == 0)
		{
			Player.Print("show " + path + ": nothing on screen");
		}
		foreach (UIWidget w in shown)
		{
			string what = w is UILabel label ? "label \"" + label.text.Replace("\n", "\\n") + "\"" : w is UISprite sprite ? "sprite " + sprite.spriteName : w.GetType().Name;
			Player.Print("show " + Player.PathOf(w.transform) + ": " + what + string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", w.color.a));
		}
	}
}
