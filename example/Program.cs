using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: does Unity's part for the game's scripts. It builds the scenes, loads SceneSplash,
/// runs frames and reads typed commands from standard input, one a line, until the input ends or
/// the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	/// <summary>
	/// Resets the engine and loads SceneSplash.
	/// </summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel("SceneSplash");
		Engine.Frame();
	}

	/// <summary>
	/// Runs one command; each but wait, show and prefs is followed by one frame.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		string arg = words.Length > 1 ? words[1].Trim() : "";
		try
		{
			switch (words[0])
			{
			case "wait":
				Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				return;
			case "show":
				Show(arg);
				return;
			case "prefs":
				foreach (string pref in PlayerPrefs.Lines())
				{
					Engine.Print(pref);
				}
				return;
			case "click":
				Send(arg, "OnClick", null);
				break;
			case "press":
				Send(arg, "OnPress", true);
				break;
			case "release":
				Send(arg, "OnPress", false);
				break;
			case "key":
				Engine.Key(Enum.Parse<KeyCode>(arg));
				break;
			case "tap":
				Engine.Tap();
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
				break;
			case "scheme":
				UICamera.currentScheme = Enum.Parse<UICamera.ControlScheme>(arg);
				break;
			case "load":
				Application.LoadLevel(arg);
				break;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(arg, CultureInfo.InvariantCulture));
				break;
			default:
				Engine.Print("unknown command " + words[0]);
				return;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
		{
			Engine.Print("bad argument " + arg);
			return;
		}
		Engine.Frame();
	}

	/// <summary>
	/// Runs frames for that many seconds, 30 a second, or until the game quits.
	/// </summary>
	public static void Wait(float seconds)
	{
		for (int i = Mathf.RoundToInt(seconds * 30); i > 0 && !Engine.quit; i--)
		{
			Engine.Frame();
		}
	}

	static void Send(string name, string message, object value)
	{
		GameObject go = Engine.Find(name, true);
		if (go == null)
		{
			Engine.Print("no active object " + name);
			return;
		}
		if (value == null)
		{
			go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Prints an object: active or not, its label text, its bar value and its position.
	/// </summary>
	static void Show(string name)
	{
		GameObject go = Engine.Find(name, false);
		if (go == null)
		{
			Engine.Print("no object " + name);
			return;
		}
		string line = name + (go.activeInHierarchy ? " active" : " inactive");
		UILabel label = go.GetComponent<UILabel>();
		if (label != null)
		{
			line += " \"" + label.text + "\"";
		}
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (bar != null)
		{
			line += " bar " + bar.value.ToString("0.00", CultureInfo.InvariantCulture);
		}
		UIFillProgressBar fill = go.GetComponent<UIFillProgressBar>();
		if (fill != null)
		{
			line += " bar " + fill.valueCurrent.ToString(CultureInfo.InvariantCulture);
		}
		Engine.Print(line + " at " + go.transform.position);
	}
}
