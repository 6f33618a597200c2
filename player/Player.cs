/*
 * Drives the game from lines of text commands. Start has to run first: it routes printing to the
 * given writer, loads the saves and opens the Initializer scene. After that, each command changes
 * the shared Input state, or calls a handler through reflection, and then advances PlayerLoop by
 * one frame. Run feeds commands until the input runs out or PlayerLoop.quit is set, and then
 * writes the saves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It opens Initializer and feeds the frames the typed
/// commands of standard input (see README.md); at the end of input or on Application.Quit the saves
/// are written, as when the game ends.
/// </summary>
public static class Player
{
	/// <summary>The buttons whose state the game sets: a press needs its button shown and enabled.</summary>
	static readonly Dictionary<string, string> buttons = new Dictionary<string, string>
	{
		{ "rateMePressed", "rateMeButton" }, { "moreAppsPressed", "moreAppsButton" },
		{ "freeVideoPressed", "buttonFreeCoins" }, { "buyDoubleCoinsPressed", "buttonDoubleCoins" },
		{ "googleSignInPressed", "signInButton" }, { "googleSignOutPressed", "signOutButton" },
	};

	public static void Main(string[] args)
	{
		Run(Console.In, Console.Out, "saves.txt");
	}

	public static void Run(TextReader input, TextWriter output, string savesFile)
	{
		Start(output, savesFile);
		string line;
		// The quit flag is checked before each read, so once a frame sets it, no further lines are
		// read.
		while (!PlayerLoop.quit && (line = input.ReadLine()) != null)
			Command(line);
		PlayerPrefs.Save();
	}

	public static void Start(TextWriter output, string savesFile)
	{
		PlayerLoop.output = output;
		PlayerPrefs.Load(savesFile);
		PlayerLoop.buildScene = Scenes.Build;
		PlayerLoop.Load("Initializer");
	}

	static float Number(string[] words, int i)
	{
		// The invariant culture makes "0.5" parse the same way in every locale. A missing argument
		// or text that is not a number throws, and nothing here catches it.
		return float.Parse(words[i], CultureInfo.InvariantCulture);
	}

	public static void Command(string line)
	{
		// Runs of spaces and tabs count as one separator, so "  wait   2" gives ["wait", "2"].
		// Blank lines and lines starting with # produce no echo and no frame.
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		PlayerLoop.Print("> " + string.Join(" ", words));
		switch (words[0])
		{
			case "wait":
				// Waits one frame per sixtieth of a second, rounded: "wait 0.5" runs 30 frames. It
				// stops early if a frame sets quit, and it skips the extra frame at the end of
				// Command, as show does.
				for (int i = 0; i < Math.Round(Number(words, 1) * 60) && !PlayerLoop.quit; i++)
					PlayerLoop.Frame();
				return;
			case "show":
				Show();
				return;
			case "back":
				Input.escapeDown = true;
				break;
			case "touch":
			case "drag":
				Input.finger = new Touch { phase = words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved, position = new Vector2(Number(words, 1), Number(words, 2)) };
				break;
			case "release":
				// A release before any touch changes nothing, though a frame still runs. Otherwise
				// the finger ends where it last was.
				if (Input.finger.HasValue)
					Input.finger = new Touch { phase = TouchPhase.Ended, position = Input.finger.Value.position };
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words, 1), Number(words, 2), 0);
				break;
			case "slider":
				UISlider slider = UnityEngine.Object.FindObjectOfType<UISlider>();
				if (slider != null)
					slider.value = Number(words, 1);
				// The handler is pressed even when the scene has no slider, so its absence shows
				// up only as the press's own message.
				Press(new[] { "sensitivtySliderChanged" });
				break;
			default:
				Press(words);
				break;
		}
		// Every input command gets exactly one frame, so the game reads the new input state once.
		PlayerLoop.Frame();
	}

	/// <summary>Calls the public method that a button's On Click names, on the open scene's behaviours.</summary>
	static void Press(string[] words)
	{
		// Only commands listed in buttons are checked for visibility. The check uses the first
		// object with the mapped name.
		GameObject button = buttons.ContainsKey(words[0]) ? PlayerLoop.objects.Find(go => go.name == buttons[words[0]]) : null;
		// If the mapped object is not in the scene, nothing blocks the press. Only an inactive
		// object, or a disabled UIButton on it, refuses it.
		if (button != null && (!button.activeSelf || (button.GetComponent<UIButton>() != null && !button.GetComponent<UIButton>().isEnabled)))
		{
			PlayerLoop.Print("(" + button.name + " cannot be pressed)");
			return;
		}
		foreach (GameObject go in PlayerLoop.objects.ToArray())
			foreach (Component c in go.components)
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] parameters = m.GetParameters();
					// A method matches on its name and argument count alone, and only if it is
					// declared on the component's own class. The first match on an active object,
					// in scene order, is called.
					if (!go.activeSelf || m.Name != words[0] || parameters.Length != words.Length - 1)
						continue;
					object[] args = new object[parameters.Length];
					for (int i = 0; i < args.Length; i++)
						args[i] = Convert.ChangeType(words[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture);
					try
					{
						m.Invoke(c, args);
					}
					catch (TargetInvocationException e)
					{
						// An exception inside the handler is printed and the run goes on. The
						// press still counts, so "no button" is not printed.
						PlayerLoop.Print("Exception: " + e.InnerException);
					}
					return;
				}
		PlayerLoop.Print("(no button " + words[0] + " here)");
	}

	/// <summary>Each active object with what it shows.</summary>
	static void Show()
	{
		foreach (GameObject go in PlayerLoop.objects)
		{
			if (!go.activeSelf)
				continue;
			string line = "  " + go.name;
			foreach (Component c in go.components)
			{
				if (c is UILabel)
					line += " \"" + ((UILabel)c).text + "\"";
				if (c is UIWidget && ((UIWidget)c).alpha != 1)
					line += " alpha " + ((UIWidget)c).alpha.ToString("0.##", CultureInfo.InvariantCulture);
				if (c is UIPanel && ((UIPanel)c).alpha != 1)
					line += " alpha " + ((UIPanel)c).alpha.ToString("0.##", CultureInfo.InvariantCulture);
				if (c is UIButton)
					line += ((UIButton)c).isEnabled ? " enabled" : " disabled";
				if (c is UISlider)
					line += " value " + ((UISlider)c).value.ToString("0.##", CultureInfo.InvariantCulture);
			}
			if (go.transform.moved)
				line += " at " + go.transform.localPosition;
			PlayerLoop.Print(line);
		}
	}
}
