/*
 * Drives the level scenes through the GameTest helpers and checks start state, weapon caps, the
 * play counter and tips, wave spawning, steering by stick and press, turning back at the bounds,
 * speed, smoke, health and the camera. Most tests call Level, which loads a level with enemy waves
 * off, then change inputs or fields, advance simulated time with Run and assert on scene objects.
 */
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void LevelStartsWithThePlaneItsCapsAndTips()
	{
		var m = Level("PlaneB", 0);
		Assert.Equal(150f, Player.transform.position.x, 0.5f);
		Assert.Equal((60f, 180f), (Player.transform.position.y, Player.transform.eulerAngles.z));
		Assert.Equal(4, Named("EnemyJeep").Length);
		Assert.Equal(15, Named("Cloud1").Length + Named("Cloud2").Length);
		Assert.Equal(1f, Get<Image>("RocketBtn").color.a);
		Assert.Equal(0.1f, Get<Image>("MissileBtn").color.a);
		Assert.Equal(0.1f, Get<Text>("NukeText").color.a);
		Assert.Contains("design | Game Started | 0", GA_Wrapper.sent);
		Assert.True(m.HelpTip.activeSelf);
		Assert.False(m.RateTip.activeSelf);
		// Reloading from the save folder shows the first play was written out, not only counted in
		// memory.
		GameData.gD.Load();
		Assert.Equal(1, GameData.gD.noPlays);
	}

	/// <summary>
	/// Twenty adds of each weapon overshoot every cap; each row lists one plane's rocket, bomb,
	/// missile and nuke caps, and the cannon stops at 12 for all three planes.
	/// </summary>
	[Theory]
	[InlineData("PlaneA", 0, 6, 0, 0)]
	[InlineData("PlaneC", 10, 10, 10, 0)]
	[InlineData("PlaneD", 12, 12, 12, 12)]
	public void AddsStopAtThePlanesCaps(string plane, int rockets, int bombs, int missiles, int nukes)
	{
		var m = Level(plane);
		for (int i = 0; i < 20; i++)
		{
			m.AddRocket(1); m.AddBomb(1); m.AddMissile(1); m.AddNuke(1); m.AddCanon(1);
		}
		Assert.Equal((rockets, bombs, missiles, nukes, 12), (m.rocket, m.bombQty, m.missile, m.nuke, m.canonQty));
	}

	[Fact]
	public void RateTipOnTheEleventhPlay()
	{
		Host.Start();
		// Set to 10 before the scene loads, the counter reaches 11 on load, and on that play the
		// rate tip shows instead of the help tip.
		GameData.gD.noPlays = 10;
		UnityEngine.SceneManagement.SceneManager.LoadScene("GameLvl1Scene");
		Run(3 * Host.Frame);
		var m = Get<Manager>("Manager");
		Assert.Equal((false, true, 11), (m.HelpTip.activeSelf, m.RateTip.activeSelf, GameData.gD.noPlays));
	}

	/// <summary>
	/// A cap of 1000 and a 0.01-second interval make 300 frames spawn enough enemies to sample the
	/// types each plane allows.
	/// </summary>
	static string[] SpawnedTypes(string plane)
	{
		var m = Level(plane);
		m.spawnMax = 1000;
		m.spawnTime = m.spawnMin = 0.01f;
		Run(300 * Host.Frame);
		return Engine.Active().Select(g => g.name).Where(n => n.StartsWith("Enemy") && n.EndsWith("(Clone)")).Distinct().ToArray();
	}

	[Fact]
	public void EnemyTypesFollowTheRollBands()
	{
		var types = SpawnedTypes("PlaneD");
		Assert.Equal(8, types.Length);
		Assert.DoesNotContain("EnemyAiPlane(Clone)", SpawnedTypes("PlaneA"));
	}

	[Fact]
	public void WavesKeepTheCapAndARemovedEnemyFreesAPlace()
	{
		// The interval is expected to stop at the 0.5 floor: 1 - 0.4 gives 0.6, and a second step
		// would give 0.2.
		var m = Level();
		m.spawnMax = 2;
		m.spawnTime = 1;
		m.spawnInc = -0.4f;
		m.spawnMin = 0.5f;
		Run(6);
		var enemies = GameObject.FindGameObjectsWithTag("EnemyGround").Concat(GameObject.FindGameObjectsWithTag("EnemyAir")).ToArray();
		Assert.Equal(2, enemies.Length);
		Assert.Equal(0.5f, m.spawnTime);
		foreach (var e in enemies.Where(e => e.name.StartsWith("EnemyFighter")))
			Assert.Equal(-235f, e.transform.position.x, 0.5f);
		// Killing one enemy frees a place under the cap of 2, which a new spawn fills within a
		// second.
		enemies[0].SendMessage("Damage", 1000);
		Run(1);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("EnemyGround").Length + GameObject.FindGameObjectsWithTag("EnemyAir").Length);
	}

	[Fact]
	public void StickSteersTheShortWayOutsideTheDeadZone()
	{
		Level();
		// 0.05 is inside the dead zone, so the heading stays at 180.
		CrossPlatformInputManager.SetAxis("Horizontal", 0.05f);
		Run(0.5f);
		Assert.Equal(180f, Player.transform.eulerAngles.z, 0.01f);
		CrossPlatformInputManager.SetAxis("Vertical", -1);
		Run(0.5f);
		Assert.Equal(230f, Player.transform.eulerAngles.z, 2f);
		CrossPlatformInputManager.SetAxis("Vertical", 0);
		// From 230, heading right is 130 degrees upward against 230 downward, so the turn climbs
		// through 330.
		CrossPlatformInputManager.SetAxis("Horizontal", 1);
		Run(1);
		Assert.Equal(330f, Player.transform.eulerAngles.z, 2f);
	}

	[Fact]
	public void ControlBSteersTowardAPressOutsideTheLeftStripAndTheBox()
	{
		// Control type B drops the joystick and ignores both the full up stick and the presses at
		// (100, 900) and (500, 100).
		var m = Level(control: "B");
		Assert.False(GameObject.Find("MobileJoystick"));
		CrossPlatformInputManager.SetAxis("Vertical", 1);
		Input.touches.Add(new Touch { position = new Vector2(100, 900) });
		Run(0.5f);
		Input.touches[0] = new Touch { position = new Vector2(500, 100) };
		Run(0.5f);
		Assert.Equal(180f, Player.transform.eulerAngles.z, 0.01f);
		Input.touches.Clear();
		Input.mouseDown = true;
		Input.mousePosition = new Vector3(960, 1080);
		Run(0.5f);
		Assert.InRange(Player.transform.eulerAngles.z, 120, 140);
		Input.mouseDown = false;
		m.TypeABtn();
		CrossPlatformInputManager.SetAxis("Vertical", -1);
		Run(1);
		Assert.InRange(Player.transform.eulerAngles.z, 200, 240);
	}

	/// <summary>
	/// A stopped plane past a side bound turns back inward, climbing at height 60 and diving at
	/// 130; past the top it points straight down.
	/// </summary>
	[Theory]
	[InlineData(-170, 60, 25)]
	[InlineData(-170, 130, 315)]
	[InlineData(170, 60, 155)]
	[InlineData(170, 130, 225)]
	[InlineData(0, 130, 270)]
	public void PastTheBoundsThePlaneTurnsBackIn(float x, float y, float heading)
	{
		Level();
		Player.transform.position = new Vector3(x, y, 0);
		Player.GetComponent<Player>().speed = 0;
		Run(5);
		Assert.Equal(heading, Player.transform.eulerAngles.z, 3f);
	}

	[Fact]
	public void ClimbingSlowsDivingSpeedsAndSmokeShowsBelow250()
	{
		Level();
		var player = Player.GetComponent<Player>();
		CrossPlatformInputManager.SetAxis("Vertical", 1);
		Run(1.5f);
		Assert.InRange(player.speed, 8.9f, 9.99f);
		CrossPlatformInputManager.SetAxis("Vertical", -1);
		Run(3);
		Assert.True(player.speed > 10);
		Assert.False(player.damageObj[0].GetComponent<ParticleSystem>().isPlaying);
		// 300 damage leaves 200 of 500 hit points, under the 250 smoke line, so the health bar
		// reads 0.4.
		player.Damage(300);
		Run(Host.Frame);
		Assert.True(player.damageObj[0].GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(200 / 500f, Get<Image>("HealthBar").fillAmount);
	}

	[Fact]
	public void CameraFollowsAndZoomsWithSpeed()
	{
		Level();
		// Ten seconds lets the camera settle over the plane, 3 units below it, with orthographic
		// size 13 plus speed, e.g. 23 at speed 10.
		Run(10);
		var camera = Camera.main;
		Assert.Equal(Player.transform.position.x, camera.transform.position.x, 1f);
		Assert.Equal(Player.transform.position.y - 3, camera.transform.position.y, 1f);
		Assert.Equal(13 + Player.GetComponent<Player>().speed, camera.orthographicSize, 0.5f);
	}
}
