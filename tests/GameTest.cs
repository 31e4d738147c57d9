using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the start program's scenes and commands, and reads what it prints.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(output);
		GSSInAppPurchases.paid = false;
	}

	public void Dispose() => Console.SetOut(console);

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static void Start(string scene, params string[] commands)
	{
		Player.Start(scene);
		Do(commands);
	}

	protected static void Do(params string[] commands) => Array.ForEach(commands, Player.Do);

	/// <summary>Into the level, past the objective, with the driving buttons shown.</summary>
	protected static void Drive(string level) => Start(level, "wait 1.6", "click OK", "wait 2.1");

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static T Get<T>(string name) => Find(name).GetComponent<T>();
}
