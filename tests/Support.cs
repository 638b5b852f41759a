using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clear engine, no GameData and an empty save folder.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset();
		GameData.gD = null;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		UnityEngine.Random.InitState(1);
	}

	public void Dispose() => Directory.Delete(Application.persistentDataPath, true);

	protected static void Run(float seconds) => Host.Run(seconds);

	protected static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

	protected static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>Starts the example and goes straight to a level with the given plane and controls.</summary>
	protected static Manager Level(string plane = "PlaneA", int level = 1, string control = "A")
	{
		Host.Start();
		GameData.gD.plane = plane;
		GameData.gD.controlType = control;
		SceneManager.LoadScene("GameLvl" + level + "Scene");
		Run(Host.Frame);
		return Get<Manager>("Manager");
	}
}
