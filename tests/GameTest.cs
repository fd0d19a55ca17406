using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the example: its boot and its typed commands, with what it prints kept.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(Output);
		NewRun(false);
	}

	// The statics a new process starts with, then the example's boot (with the saves of the last run).
	protected static void NewRun(bool keepSaves)
	{
		typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameManager.isMainMenuPopupOpen = false;
		GameManager.FloorMovementGroupID = GameManager.RotationGroupID = -1;
		Scenes.Boot(keepSaves);
	}

	// A script's exception is only logged by the engine, so it fails the test here.
	public void Dispose()
	{
		Assert.DoesNotContain("Exception in", Output.ToString());
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	protected static void LoadScene(int index)
	{
		SceneManager.LoadScene(index);
		Host.Run(0.5f);
	}

	protected static GameObject Named(string name) => Host.All.First(o => o.name == name);
	protected static SaveManager Save => SaveManager.SaveManagerRef;
	protected static int Scene => SceneManager.GetActiveScene().buildIndex;
	protected int Count(string printed) => Output.ToString().Split(printed).Length - 1;
}
