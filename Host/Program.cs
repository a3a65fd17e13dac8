// Runs Super Waves Survivor headless: dotnet run --project Host -- [options] [input-file]
// Options: --platform LinuxPlayer|Android|IPhonePlayer, --seed N, --data DIR, --cores N, --shader-level N.
// Input (the file, or standard input): one command a line; see README.md.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		var options = new Session.Options();
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--platform": options.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]); break;
				case "--seed": options.Seed = int.Parse(args[++i]); break;
				case "--data": options.DataPath = Path.GetFullPath(args[++i]); break;
				case "--cores": options.Cores = int.Parse(args[++i]); break;
				case "--shader-level": options.ShaderLevel = int.Parse(args[++i]); break;
				default: options.InputFile = args[i]; break;
			}
		}
		var session = new Session(options, Console.Out);
		using (TextReader input = options.InputFile != null ? new StreamReader(options.InputFile) : Console.In)
		{
			session.Run(input);
		}
		return 0;
	}
}
