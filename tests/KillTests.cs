/*
 * Checks what follows a kill or a crash: explosions, score popups, powerup drops and pickups,
 * lives and ammo, and the continue offer with its ad, by spawning objects, sending Damage and
 * running set times.
 */
using System.Linq;
using GameAnalyticsSDK.Wrapper;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class KillTests : GameTest
{
	[Fact]
	public void AKillExplodesAndItsScorePopupAddsItsScoreOnceAndFades()
	{
		var m = Level();
		var jeep = Enemy("EnemyJeep", 0, 2);
		Run(Host.Frame);
		// Two hits of 50 make one kill, and the asserts show the score, the explosions and the
		// popup come once.
		jeep.SendMessage("Damage", 50);
		jeep.SendMessage("Damage", 50);
		Run(Host.Frame);
		var popup = GameObject.Find("Score100");
		Assert.Equal((1, 1, 100, "100"), (Named("ExplosionB").Length, Named("ExplosionA").Length, m.score, Text("ScoreText")));
		Run(1);
		Assert.True(popup.transform.position.y > 2.1f);
		// 1 s plus 4.1 s after the kill the popup is gone, and the score still shows 100.
		Run(4.1f);
		Assert.False(popup);
		Assert.Equal(100, m.score);
	}

	[Fact]
	public void ABombThatKillsOneGroundEnemyCountsTheKillOnce()
	{
		var m = Level("PlaneB");
		SpawnQty.SetValue(m, 1);
		UnityEngine.Random.InitState(1); // the jeep rolls 24: a PowerupR for PlaneB
		Enemy("EnemyJeep", 0, 2).GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		Run(Host.Frame);
		Spawn("WeaponBombA", 1, 0.3f);
		Run(2 * Host.Frame);
		// One ExplosionB, one Score100, one powerup and 100 points prove that the bomb's kill was
		// counted once.
		Assert.Equal((1, 1, 1, 100), (Named("ExplosionB").Length, Engine.Active().Count(g => g.name == "Score100"), Engine.Active().Count(g => g.name.StartsWith("Powerup")), m.score));
		Assert.Equal(0, SpawnQty.GetValue(m));
	}

	static string[] Drops(string plane)
	{
		// Resets the engine and clears GameData.gD, so each call starts a new level with the given
		// plane.
		Engine.Reset();
		GameData.gD = null;
		Level(plane);
		// 200 kills at x -200, so each kind the plane can drop is expected among them.
		for (int i = 0; i < 200; i++) Enemy("EnemyJeep", -200, 2).SendMessage("Damage", 1000);
		Run(Host.Frame);
		return Engine.Active().Select(g => g.name).Where(n => n.StartsWith("Powerup")).Distinct().OrderBy(n => n).ToArray();
	}

	[Fact]
	public void PowerupsFollowThePlanesBands()
	{
		// PlaneA drops four kinds; PlaneD drops seven, as many as the kinds collected in the next
		// test.
		Assert.Equal(new[] { "PowerupB", "PowerupC", "PowerupH", "PowerupL" }, Drops("PlaneA"));
		Assert.Equal(7, Drops("PlaneD").Length);
	}

	[Fact]
	public void ThePlaneCollectsRisingPowerupsWithinTheCaps()
	{
		var m = Level("PlaneD");
		var player = Player.GetComponent<Player>();
		player.speed = 0;
		// Damage of 300 comes before the pickups, so ending at 800 hit points shows that health
		// was restored.
		player.Damage(300);
		m.AddBomb(11);
		foreach (var kind in "HLRMNCB") Spawn("Powerup" + kind, Player.transform.position.x, 56);
		Run(2);
		Assert.Equal(800f, player.hitPoints);
		// AddBomb(11) plus the bomb powerup give 12 bombs.
		Assert.Equal((4, 1, 1, 1, 6, 6, 12), (m.life, m.rocket, m.missile, m.nuke, m.canon, m.canonQty, m.bombQty));
		Assert.DoesNotContain(Engine.Active(), g => g.name.StartsWith("Powerup"));
	}

	[Fact]
	public void ACrashSpendsALifeResetsTheAmmoAndANewPlaneComes()
	{
		var m = Level("PlaneB");
		m.AddRocket(3);
		m.CanonBtn();
		Player.transform.position = new Vector3(0, 0.2f, 0);
		Player.SendMessage("Damage", 1000);
		Run(Host.Frame);
		Assert.False(Player);
		Assert.Equal((2, 5, 1, 0, "2", 0f), (m.life, m.canon, m.bomb, m.rocket, Text("LifeText"), Get<UnityEngine.UI.Image>("HealthBar").fillAmount));
		Run(1.1f);
		// The new plane is expected near x 150 after 1.1 s.
		Assert.Equal(150f, Player.transform.position.x, 2f);
	}

	[Fact]
	public void WithNoLivesTheContinueOfferCountsDownThenCancels()
	{
		var m = Level();
		m.life = 0;
		m.score = 300;
		// The score of 300 is below the saved best of 500, so the game-over panel, not the
		// high-score one, is expected.
		GameData.gD.score = 500;
		Player.SendMessage("Damage", 1000);
		Run(0.1f);
		Assert.Equal("5", Text("Countdown"));
		Run(3);
		// After 3.1 s in all the countdown shows 2, and about 6.2 s in the offer has closed.
		Assert.Equal("2", Text("Countdown"));
		Run(3.1f);
		Assert.False(m.FinishReward.activeSelf);
		Assert.True(m.FinishGameOver.activeSelf);
		Run(0.1f);
		Assert.Equal("300", Text("FinalScore"));
		Assert.Contains("design | Game Over | 300", GA_Wrapper.sent);
	}

	[Fact]
	public void PlayingTheRewardGivesANewPlaneAndTheNextDeathEndsWithAnEqualBest()
	{
		var m = Level();
		m.life = 0;
		Player.SendMessage("Damage", 1000);
		Run(0.1f);
		m.RewardPlayBtn();
		Assert.Equal("YOUR_INTERSTITIAL_AD_UNIT_ID_B", InterstitialAd.lastShown);
		Assert.False(m.FinishReward.activeSelf);
		Run(1.1f);
		Player.SendMessage("Damage", 1000);
		Run(0.1f);
		// The second death gives no reward offer, and the high-score panel shows for a score equal
		// to the saved best.
		Assert.False(m.FinishReward.activeSelf);
		Assert.True(m.FinishHighScore.activeSelf);
	}

	[Fact]
	public void WithNoAdLoadedThereIsNoContinueOffer()
	{
		InterstitialAd.noFill = true;
		var m = Level();
		m.life = 0;
		m.score = 10;
		Player.SendMessage("Damage", 1000);
		Run(0.1f);
		// With noFill set no ad loads, so no offer is made, the high-score panel shows and the
		// score of 10 is saved.
		Assert.Equal((false, true, 10), (m.FinishReward.activeSelf, m.FinishHighScore.activeSelf, GameData.gD.score));
	}
}
