using System.Collections.Generic;
using UnityEngine;

// The on-screen debug text: the lines added during the current frame.
public class DebugPrint
{
	private static List<string> lines = new List<string>();
	private static int frame = -1;

	public static void AddText(string text)
	{
		AddText(text, true);
	}

	// newLine false appends the text to the last line.
	public static void AddText(string text, bool newLine)
	{
		if (frame != Time.frameCount)
		{
			lines.Clear();
			frame = Time.frameCount;
		}
		if (newLine || lines.Count == 0)
		{
			lines.Add(text);
		}
		else
		{
			lines[lines.Count - 1] += text;
		}
	}
}
