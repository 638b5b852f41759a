/*
 * Checks enemy behaviour against a player held still: turret aiming and firing, movement patterns,
 * launchers, removal past the limits and demo enemies, each by spawning prefabs, running set times
 * and counting named objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	/// <summary>
	/// Spawns an enemy and zeroes its starting velocity; gravity still acts if the prefab's body
	/// has a gravity scale.
	/// </summary>
	static GameObject Parked(string prefab, float x, float y)
	{
		var enemy = Enemy(prefab, x, y);
		enemy.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		return enemy;
	}

	[Fact]
	public void TurretAimsAndFiresItsClipOnlyWhenItsRayMeetsThePlayer()
	{
		Level();
		Player.GetComponent<Player>().speed = 0;
		Parked("EnemyAntiAir", -100, 2);
		var near = Parked("EnemyAntiAir", 130, 30);
		Run(8.6f);
		var turret = near.transform.GetChild(2);
		// The bearing from turret to player in degrees, by Atan2 on the position difference.
		var bearing = Mathf.Atan2(Player.transform.position.y - turret.position.y, Player.transform.position.x - turret.position.x) * Mathf.Rad2Deg;
		Assert.Equal(bearing, turret.eulerAngles.z, 1f);
		// Five bullets, all beyond x 100, so only the turret at x 130 fired and the one at x -100
		// did not.
		Assert.Equal(5, Named("WeaponBulletA").Length);
		Assert.All(Named("WeaponBulletA"), b => Assert.True(b.transform.position.x > 100));
	}

	[Fact]
	public void HelicopterClosesAPlaneFliesStraightAnAiPlaneChasesAndBreaksOff()
	{
		Level();
		Player.GetComponent<Player>().speed = 0;
		var heli = Enemy("EnemyHelicopter", 100, 100);
		var plane = Enemy("EnemyFighter", -100, 100);
		var chaser = Enemy("EnemyAiPlane", 100, 70);
		var breaker = Enemy("EnemyAiPlane", 140, 62);
		Run(1);
		Assert.True(Vector3.Distance(heli.transform.position, Player.transform.position) < Vector3.Distance(new Vector3(100, 100), Player.transform.position) - 1);
		// The fighter moves 15 units in 1 s, from -100 to -85, with y unchanged.
		Assert.Equal(-85f, plane.transform.position.x, 0.5f);
		Assert.Equal(100f, plane.transform.position.y);
		// 348.7 degrees is 11.3 below the x axis.
		Assert.Equal(348.7f, chaser.transform.eulerAngles.z, 3f);
		Assert.Equal(48f, breaker.transform.eulerAngles.z, 3f);
	}

	[Fact]
	public void LaunchersAimTheirShotsAtThePlayer()
	{
		Level();
		Player.GetComponent<Player>().speed = 0;
		Parked("EnemyMissileLauncher", 110, 2);
		Parked("EnemyFlak", 130, 2);
		Run(8.2f);
		Assert.Single(Named("WeaponEnemyMissileA"));
		Assert.Single(Named("WeaponFlakA"));
		Run(4);
		Assert.True(Player.GetComponent<Player>().hitPoints < 500 - 60);
	}

	[Fact]
	public void AnEnemyPastItsLimitOrAtTheExitIsRemovedAndTheManagerTold()
	{
		var m = Level();
		// SpawnQty is set on the manager by SetValue, so the test can check that each removed
		// enemy lowers the count once: 2 becomes 0.
		SpawnQty.SetValue(m, 2);
		var fighter = Enemy("EnemyFighter", 255, 100);
		var jeep = Enemy("EnemyJeep", 190, 2);
		Run(1);
		Assert.False(fighter);
		Assert.False(jeep);
		Assert.Equal(0, SpawnQty.GetValue(m));
	}

	[Fact]
	public void ADemoEnemyFiresWithoutTheRayAndDropsNothing()
	{
		Level();
		var demo = Parked("EnemyTank", -200, 2);
		demo.SendMessage("SetDemo", true);
		Run(8.3f);
		Assert.Single(Named("WeaponShellA"));
		demo.SendMessage("Damage", 1000);
		Run(Host.Frame);
		Assert.Single(Named("ExplosionB"));
		Assert.Empty(Named("Score200"));
		Assert.DoesNotContain(Engine.Active(), g => g.name.StartsWith("Powerup"));
	}
}
