/*
 * Starts the game at its splash screen and checks the menu flow: fade timing before each scene
 * load, the choices the menu stores in GameData, score unlocks, the demo battle behind the menu,
 * its links, and interstitial ads. Loads records each scene name loaded after it subscribes, and
 * Menu waits 4.2 seconds so the splash has handed over to the menu.
 */
using System.Collections.Generic;
using GameAnalyticsSDK.Wrapper;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
	static List<string> Loads()
	{
		var loads = new List<string>();
		SceneManager.sceneLoaded += s => loads.Add(s.name);
		return loads;
	}

	static MenuManager Menu()
	{
		Host.Start();
		Run(4.2f);
		return Get<MenuManager>("Menu");
	}

	[Fact]
	public void SplashFadesInThenToWhiteAndGoesOnToTheMenu()
	{
		Host.Start();
		var loads = Loads();
		Run(1);
		// The fader is clear at one second and at 0.9 toward white by 2.9 seconds with nothing
		// loaded; by 3.1 the loading scene and then the menu have loaded.
		Assert.Equal(0f, Get<SpriteRenderer>("Fader").color.a, 0.05f);
		Run(1.9f);
		Assert.Empty(loads);
		Assert.Equal(0.9f, Get<SpriteRenderer>("Fader").color.a, 0.05f);
		Run(0.2f);
		Assert.Equal(new[] { "LoadingScene", "MenuScene" }, loads);
	}

	[Fact]
	public void MenuShowsTheChoicesStoresThemAndFadesToControl()
	{
		var m = Menu();
		Assert.Equal(3, Named("Cloud1").Length + Named("Cloud2").Length);
		Assert.Equal(m.BtnPlaneA.transform.position.x, m.PlaneSelected.transform.position.x);
		m.PlayBtn();
		Assert.Equal((false, false, false, false), (m.BtnPlay.activeSelf, m.BtnFb.activeSelf, m.Logo.activeSelf, m.Highscore.activeSelf));
		Assert.True(m.BtnPlaneE.activeSelf && m.PlaneSelected.activeSelf && m.Lvl3Btn.activeSelf);
		// Choosing a plane by message stores its name and moves the selection marker to that
		// button, here at x 0.
		GameObject.Find("Menu").SendMessage("PlaneBtn", "PlaneC");
		Assert.Equal(("PlaneC", 0f), (GameData.gD.plane, m.PlaneSelected.transform.position.x));
		var loads = Loads();
		// The level is stored at once, but the control scene waits for the fade and loads between
		// 0.9 and 1.1 seconds.
		m.LevelBtn(2);
		Assert.Equal(2, GameData.gD.level);
		Run(0.9f);
		Assert.Empty(loads);
		Run(0.2f);
		Assert.Equal("ControlScene", Scene);
	}

	[Fact]
	public void DemoEnemiesComeAndGoAndBombsFall()
	{
		Menu();
		Run(30);
		Assert.Empty(Debug.errors);
		Assert.NotEmpty(Named("WeaponBombA"));
		Assert.NotEmpty(Named("WeaponBulletA"));
		Assert.InRange(GameObject.FindGameObjectsWithTag("EnemyGround").Length + GameObject.FindGameObjectsWithTag("EnemyAir").Length, 1, 10);
		Assert.DoesNotContain(Engine.Active(), g => g.name.StartsWith("Score") || g.name.StartsWith("Powerup"));
	}

	[Fact]
	public void MenuLinksOpenTheirAddresses()
	{
		var m = Menu();
		m.FbBtn();
		Assert.StartsWith("https://www.facebook.com/sharer", Application.lastURL);
		m.GetFullGameBtn();
		Assert.EndsWith("bomberFighterPro", Application.lastURL);
		Assert.Contains("design | Menu Get Full Game | 1", GA_Wrapper.sent);
	}

	[Fact]
	public void BestScoreShowsEachSecondAndUnlocksAtItsThresholds()
	{
		var m = Menu();
		GameData.gD.score = 49999;
		Run(1.1f);
		Assert.Equal("49999", Text("Highscore"));
		m.PlayBtn();
		Run(Host.Frame);
		// A button counts as open when it is enabled and its third child is hidden; the scores
		// 49999, 124999 and 125000 sit on each side of the plane and level thresholds.
		bool Open(GameObject b) => b.GetComponent<UnityEngine.UI.Button>().enabled && !b.transform.GetChild(2).gameObject.activeSelf;
		Assert.Equal((true, false, false, false), (Open(m.BtnPlaneB), Open(m.BtnPlaneC), Open(m.Lvl2Btn), Open(m.Lvl3Btn)));
		GameData.gD.score = 124999;
		Run(1.1f);
		Assert.Equal((true, true, false, false), (Open(m.BtnPlaneC), Open(m.Lvl2Btn), Open(m.Lvl3Btn), Open(m.BtnPlaneD)));
		GameData.gD.score = 125000;
		Run(1.1f);
		Assert.True(Open(m.Lvl3Btn));
	}

	[Fact]
	public void ControlChoiceStoresTheTypeShowsAnAdAndStartsTheLevel()
	{
		Host.Start();
		GameData.gD.level = 3;
		SceneManager.LoadScene("ControlScene");
		Run(Host.Frame);
		// Fading with B stores the control type, shows interstitial A and loads the stored level
		// 3.
		GameObject.Find("Fader").SendMessage("Fade", "B");
		Run(1.1f);
		Assert.Equal(("B", "GameLvl3Scene"), (GameData.gD.controlType, Scene));
		Assert.Equal("YOUR_INTERSTITIAL_AD_UNIT_ID_A", InterstitialAd.lastShown);
	}

	[Fact]
	public void EachAdFallsBackToTheOtherAndIsRequestedAgain()
	{
		Level();
		var data = GameData.gD;
		data.PlayVideoA();
		Assert.Equal("YOUR_INTERSTITIAL_AD_UNIT_ID_A", InterstitialAd.lastShown);
		Assert.True(data.LoadedInterstitualA());
		// Without fill, both B calls leave A as the last one shown, and the requests made again
		// leave neither ad loaded.
		InterstitialAd.noFill = true;
		data.PlayVideoB();
		data.PlayVideoB();
		Assert.Equal("YOUR_INTERSTITIAL_AD_UNIT_ID_A", InterstitialAd.lastShown);
		Assert.False(data.LoadedInterstitualA() || data.LoadedInterstitualB());
		// The finish reward panel shows each load state as text, refreshed within about a second.
		Get<Manager>("Manager").FinishReward.SetActive(true);
		Run(1.1f);
		Assert.Equal(("video loaded = false", "reward loaded = false"), (Text("VideoLoaded"), Text("RewardLoaded")));
		InterstitialAd.noFill = false;
		data.PlayVideoA();
		Run(1);
		Assert.Equal(("video loaded = false", "reward loaded = true"), (Text("VideoLoaded"), Text("RewardLoaded")));
	}
}
