using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

	protected static readonly FieldInfo SpawnQty = typeof(Manager).GetField("spawnQty", BindingFlags.NonPublic | BindingFlags.Instance);

	protected static void Run(float seconds) => Host.Run(seconds);

	protected static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

	protected static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// Starts the example and goes straight to a level with the given plane and controls, run until
	/// the plane has started, with no enemy waves.
	/// </summary>
	protected static Manager Level(string plane = "PlaneA", int level = 1, string control = "A")
	{
		Host.Start();
		GameData.gD.plane = plane;
		GameData.gD.controlType = control;
		SceneManager.LoadScene("GameLvl" + level + "Scene");
		Run(Host.Frame);
		var manager = Get<Manager>("Manager");
		manager.spawnMax = 0;
		Run(2 * Host.Frame);
		return manager;
	}

	protected static GameObject Player => GameObject.Find("PlayerBomber");

	protected static GameObject Spawn(string prefab, float x, float y, float angle = 0) =>
		(GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), new Vector3(x, y, 0), Quaternion.Euler(0, 0, angle));

	/// <summary>An enemy as the manager spawns it.</summary>
	protected static GameObject Enemy(string prefab, float x, float y)
	{
		var enemy = Spawn(prefab, x, y);
		enemy.SendMessage("SetPlayerType", GameData.gD.plane);
		enemy.SendMessage("SetManager", GameObject.Find("Manager"));
		return enemy;
	}

	protected static GameObject[] Named(string prefab) => Engine.Active().Where(g => g.name == prefab + "(Clone)").ToArray();

	protected static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
}
