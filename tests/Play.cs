using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host afresh for each test and runs its commands, keeping what the game printed.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Engine.output = output;
		Program.Start();
	}

	/// <summary>Runs host commands; returns everything printed so far.</summary>
	protected string Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command);
		}
		return output.ToString();
	}

	protected static GameObject Find(string name)
	{
		return Engine.Find(name, false);
	}

	protected static T Get<T>(string name) where T : class
	{
		return Find(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Get<UILabel>(name).text;
	}

	/// <summary>From the splash through the title to the garage.</summary>
	protected void ToGarage()
	{
		Run("wait 5");
	}

	/// <summary>
	/// From the garage's main panel into a race in the saved world, with the tutorial already
	/// seen; returns the player's car.
	/// </summary>
	protected GameObject ToRace(params string[] garageCommands)
	{
		ToGarage();
		PlayerPrefs.SetInt("IsTutoShown", 1);
		Run("click Garage");
		Run(garageCommands);
		Run("click Go", "wait 0.1");
		return GameObject.FindGameObjectWithTag("Player");
	}
}
