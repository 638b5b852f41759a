/*
 * Fires each weapon in a running level and checks ammo counts, button alphas and projectile
 * speeds, then the hits: contact damage, bomb falloff, missile homing, flak bursts by timer and
 * distance, and shell lifetimes. Enemy places an enemy with the plane type and manager a spawn
 * gets, and Spawn places a projectile.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests : GameTest
{
	[Fact]
	public void CannonFiresTheFullMagazineAsABurstAndReloads()
	{
		var m = Level();
		// One press fires the whole magazine of five within 0.3 seconds and dims the button to 0.5
		// while it is empty.
		m.CanonBtn();
		Assert.Equal("4", Text("CanonText"));
		Run(0.3f);
		var shells = Named("WeaponCanonA");
		Assert.Equal((5, 0), (shells.Length, m.canon));
		Assert.Equal(50f, shells[0].GetComponent<Rigidbody2D>().velocity.magnitude, 0.01f);
		Assert.Equal(0.5f, Get<Image>("CanonBtn").color.a);
		// One shell is back after 0.7 seconds, and a press with a partial magazine fires nothing;
		// all five return about 3.1 seconds after the burst and never grow past that.
		Run(0.4f);
		Assert.Equal(1, m.canon);
		m.CanonBtn();
		Assert.Equal(1, m.canon);
		Run(1.9f);
		Assert.Equal(0.5f, Get<Image>("CanonBtn").color.a);
		Run(0.5f);
		Assert.Equal(1f, Get<Image>("CanonBtn").color.a);
		Assert.Equal(5, m.canon);
		Run(2);
		Assert.Equal(5, m.canon);
	}

	[Fact]
	public void AddCanonRaisesTheMagazineWhileUnderTheCap()
	{
		var m = Level();
		// From 5, under the cap of 12, adding 8 gives 13; at 13 the next add is refused.
		m.AddCanon(8);
		Assert.Equal((13, 13), (m.canon, m.canonQty));
		m.AddCanon(1);
		Assert.Equal(13, m.canonQty);
	}

	[Fact]
	public void BombRocketAndNukeEachSpendOneAndLeaveThePlane()
	{
		var m = Level("PlaneD");
		m.AddRocket(1);
		m.AddNuke(1);
		var speed = Player.GetComponent<Player>().speed;
		m.BombBtn();
		m.RocketBtn();
		m.NukeBtn();
		Assert.Equal((0, 0, 0), (m.bomb, m.rocket, m.nuke));
		Assert.Equal(0.5f, Get<Image>("BombBtn").color.a);
		Assert.Equal(0.5f, Get<Image>("RocketBtn").color.a);
		Assert.Equal(speed, Named("WeaponBombA")[0].GetComponent<Rigidbody2D>().velocity.magnitude, 0.01f);
		Assert.Equal(-speed, Named("WeaponNukeA")[0].GetComponent<Rigidbody2D>().velocity.x, 0.01f);
		Assert.Equal(-30f, Named("WeaponRocketA")[0].GetComponent<Rigidbody2D>().velocity.x, 0.01f);
		m.BombBtn();
		Assert.Single(Named("WeaponBombA"));
		Run(1);
		Assert.True(Named("WeaponBombA")[0].transform.position.y < 55);
		Run(2.1f);
		Assert.Equal((1, "1", 1f), (m.bomb, Text("BombText"), Get<Image>("BombBtn").color.a));
	}

	[Fact]
	public void MissileHomesOnTheNearestAirEnemyInRange()
	{
		var m = Level("PlaneC");
		m.AddMissile(1);
		var far = Enemy("EnemyHelicopter", 150, 170);
		// With only the helicopter at (150, 170) in play, firing spends nothing; the stopped
		// fighter at (100, 100) then gives a target.
		m.MissileBtn();
		Assert.Equal(1, m.missile);
		var near = Enemy("EnemyFighter", 100, 100);
		near.GetComponent<Enemy>().speed = 0;
		m.MissileBtn();
		Assert.Equal(0, m.missile);
		Run(Host.Frame);
		var missile = Named("WeaponMissileA")[0];
		Run(0.5f);
		// 155 is 25 degrees off the start heading of 180, turning toward the fighter.
		Assert.Equal(180f - 25, missile.transform.eulerAngles.z, 2f);
		Run(5);
		Assert.False(near);
		Assert.True(far);
	}

	[Fact]
	public void AHitDamagesWhatItTouchesButNotTheLandscape()
	{
		Level();
		var jeep = Enemy("EnemyJeep", 0, 40);
		jeep.GetComponent<Rigidbody2D>().velocity = Vector2.right * 0;
		Spawn("WeaponCanonA", -10, 40).SendMessage("SetVelocity", 50);
		Run(0.5f);
		Assert.Equal(25f, jeep.GetComponent<Enemy>().hitPoints);
		Assert.Single(Named("ExplosionA"));
		var platform = new GameObject("Platform");
		platform.AddComponent<CircleCollider2D>();
		platform.transform.position = new Vector3(0, 20, 0);
		// A shell placed on a bare collider stays, while the rocket at (0, 0.2) is gone after one
		// frame and adds the second explosion.
		var passing = Spawn("WeaponCanonA", 0, 20);
		var shell = Spawn("WeaponRocketA", 0, 0.2f);
		Run(Host.Frame);
		Assert.False(shell);
		Assert.True(passing);
		Assert.Equal(2, Named("ExplosionA").Length);
	}

	[Fact]
	public void BombDamagesEveryColliderInItsRadiusLessWithDistance()
	{
		Level();
		var near = Enemy("EnemyTank", 0, 2).GetComponent<Enemy>();
		var far = Enemy("EnemyTank", 6, 2).GetComponent<Enemy>();
		var outside = Enemy("EnemyTank", 40, 2).GetComponent<Enemy>();
		Run(Host.Frame);
		Spawn("WeaponBombA", 0, 4.4f);
		Run(Host.Frame);
		// Damage falls linearly from 200 at the centre to 0 at 10 units, measured from the bomb's
		// height one frame after spawning at 4.4; a target 4 units off takes 120.
		float Damage(Enemy e) => 200 * (10 - Vector2.Distance(new Vector2(0, 4.389f), e.transform.position)) / 10;
		Assert.Equal(150 - Damage(near), near.hitPoints, 0.1f);
		Assert.Equal(150 - Damage(far), far.hitPoints, 0.1f);
		Assert.Equal(150f, outside.hitPoints);
	}

	[Fact]
	public void FlakBurstsNearItsTarget()
	{
		Level();
		var flak = Spawn("WeaponFlakA", 100, 60);
		flak.SendMessage("SetTarget", Player);
		Run(Host.Frame);
		Assert.True(flak);
		Player.transform.position = new Vector3(106, 60, 0);
		Player.GetComponent<Player>().speed = 0;
		Run(1);
		Assert.False(flak);
		var player = Player.GetComponent<Player>();
		Assert.True(player.hitPoints < 500);

		// Drawn within a third of its radius in the frame its timer runs out, it bursts once.
		flak = Spawn("WeaponFlakA", 100, 60);
		flak.SendMessage("SetTarget", Player);
		Run(Host.Frame);
		// The private burst time is read so the loop can stop on the frame just before it.
		var burst = (float)typeof(Ammo).GetField("destroyTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(flak.GetComponent<Ammo>());
		while (Time.time + Host.Frame <= burst) Run(Host.Frame);
		var hitPoints = player.hitPoints;
		// At 2.2 units the burst deals 60 * (6 - 2.2) / 6 = 38.
		Player.transform.position = new Vector3(102.2f, 60, 0);
		Run(Host.Frame);
		Assert.False(flak);
		Assert.Equal(hitPoints - 60 * (6 - 2.2f) / 6, player.hitPoints, 0.5f);
	}

	[Fact]
	public void AFlakBurstThatOnlyReachesThePlanesCircleNeverHealsIt()
	{
		Level();
		var player = Player.GetComponent<Player>();
		player.speed = 0;
		player.hitPoints = 275;
		// At 6.8 units the falloff 60 * (6 - 6.8) / 6 gives -8, and the plane must still keep 275.
		var flak = Spawn("WeaponFlakA", Player.transform.position.x + 6.8f, 60);
		flak.SendMessage("SetTarget", Player);
		Run(1);
		Assert.False(flak);
		Assert.Equal(275f, player.hitPoints);
	}

	[Fact]
	public void ABurstAtPointBlankKillsAGroundEnemyWithNoError()
	{
		var m = Level();
		Player.GetComponent<Player>().speed = 0;
		// The jeep sits 3.6 units along -x, the way the plane faces at 180, and the burst kills it
		// without logging an error.
		var jeep = Enemy("EnemyJeep", Player.transform.position.x - 3.6f, Player.transform.position.y);
		jeep.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		m.CanonBtn();
		Run(0.3f);
		Assert.False(jeep);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AfterItsLifetimeACannonShellVanishesAndOtherShotsExplode()
	{
		Level();
		Spawn("WeaponCanonA", 0, 150);
		Spawn("WeaponRocketA", 0, 170);
		// After about 15 seconds both are gone, but only the rocket leaves an explosion.
		Run(14.9f);
		Assert.Equal((1, 1), (Named("WeaponCanonA").Length, Named("WeaponRocketA").Length));
		Run(0.2f);
		Assert.Equal((0, 0, 1), (Named("WeaponCanonA").Length, Named("WeaponRocketA").Length, Named("ExplosionA").Length));
	}
}
