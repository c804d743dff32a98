// Plays ShootEm through the example host's scenes and commands, and reads what it prints.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
	StringWriter output = new StringWriter();

	protected Game()
	{
		// Every test starts from empty prefs and a freshly started host. The host is static, so
		// tests cannot run in parallel.
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Host.Start();
	}

	// Runs the commands, one a line, and returns what the game printed.
	protected string Play(string commands)
	{
		// Cleared so the result holds only this batch's output.
		output.GetStringBuilder().Clear();
		foreach (string line in commands.Split('\n')) {
			Host.Command(line);
		}
		return output.ToString();
	}

	protected string Show()
	{
		return Play("show");
	}

	// A swipe from the waiting ball that sends it to x at the bottles.
	protected static string Swipe(float x)
	{
		// The ball sits at screen x 400, and 48 pixels of swipe move the throw one unit.
		// Swipe(0.75) ends at 436.
		return "swipe 400 379 " + (400 + 48 * x) + " 379";
	}

	// A throw at x, and the time the ball takes to leave the field.
	protected static string Throw(float x)
	{
		return Swipe(x) + "\nwait 1.5";
	}

	/// <summary>
	/// One throw at each of the six bottles, left to right.
	/// </summary>
	protected static string Row = Throw(-3.75f) + "\n" + Throw(-2.25f) + "\n" + Throw(-0.75f) + "\n" + Throw(0.75f) + "\n" + Throw(2.25f) + "\n" + Throw(3.75f);

	// A saved game at this level, continued from the menu.
	protected string Continue(int level, int levelEndScore)
	{
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("LevelEndScore", levelEndScore);
		Host.Start();
		return Play("click 300 225\nwait 0.1");
	}

	// Waits until the object is in the scene and returns its x.
	protected float WaitFor(string name)
	{
		// Polls up to 60 times, one game second apart.
		for (int second = 0; second < 60; second++) {
			Match m = Regex.Match(Show(), Regex.Escape(name) + @" \((-?[\d.]+),");
			if (m.Success) {
				return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
			}
			Play("wait 1");
		}
		throw new Exception(name + " never came");
	}

	protected static string Line(string screen, string name)
	{
		return Regex.Match(screen, "  " + Regex.Escape(name) + ".*").Value;
	}
}
