using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example as a player would, in a process of its own with its own PlayerPrefs file.</summary>
public class Play {
	/// <summary>What the start printed, then what each command printed with the screen after it.</summary>
	public readonly string[] Screens;
	public readonly string Prefs;

	public Play(string prefs, params string[] commands) {
		string file = Path.GetTempFileName();
		File.WriteAllText(file, prefs.Replace(';', '\n'));
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll " + file) {
			WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true
		};
		using (Process p = Process.Start(start)) {
			p.StandardInput.Write(string.Join("\n", commands) + "\n");
			p.StandardInput.Close();
			Screens = ("\n" + p.StandardOutput.ReadToEnd()).Split("\n> ");
			p.WaitForExit();
		}
		Prefs = "\n" + File.ReadAllText(file);
		File.Delete(file);
	}

	public string Last => Screens.Last();

	/// <summary>The numbers on the screen's line for the named object.</summary>
	public static float[] Numbers(string screen, string name) =>
		Regex.Matches(screen.Split("\n  " + name + " ")[1].Split('\n')[0], @"-?\d+(\.\d+)?").Select(m => float.Parse(m.Value)).ToArray();

	public bool Saved(string key, object value) => Prefs.Contains("\n" + key + "=" + value + "\n");
}
