/*
 * Checks the level's menu buttons (pausing, leaving to the menu, restarting, and the rate and help
 * tips) through the scene, time scale, saved data, shown ad and analytics events.
 */
using GameAnalyticsSDK.Wrapper;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class FlowTests : GameTest
{
	[Fact]
	public void OptionsPauseAndResumeTime()
	{
		var m = Level();
		m.OptionsBtn();
		var x = Player.transform.position.x;
		Run(1);
		Assert.Equal((true, x), (m.OptionsMenu.activeSelf, Player.transform.position.x));
		m.OptionsBtn();
		Run(1);
		Assert.Equal((false, 1f), (m.OptionsMenu.activeSelf, Time.timeScale));
		// Once resumed, the player covers more than 9 units leftward in a second.
		Assert.True(Player.transform.position.x < x - 9);
	}

	[Fact]
	public void MenuSavesTheScoreAndFadesToTheMenuWithAnAd()
	{
		var m = Level();
		Run(1);
		m.score = 700;
		m.OptionsBtn();
		m.MenuBtn();
		Run(1.1f);
		Assert.Equal(("MenuScene", "YOUR_INTERSTITIAL_AD_UNIT_ID_A"), (Scene, InterstitialAd.lastShown));
		GameData.gD.score = 0;
		// Zeroing the score before Load proves that 700 came from the saved file.
		GameData.gD.Load();
		Assert.Equal(700, GameData.gD.score);
	}

	[Fact]
	public void RestartReloadsTheLevel()
	{
		var m = Level(level: 2);
		Run(1);
		m.RestartBtn();
		Run(1.1f);
		Assert.Equal("GameLvl2Scene", Scene);
		Assert.False(m);
		Run(0.1f);
		// A fresh Manager is found by name after the reload.
		Assert.Equal((0, 2), (Get<Manager>("Manager").score, GameData.gD.noPlays));
	}

	[Fact]
	public void TipsCloseAndTheStoreOpens()
	{
		var m = Level();
		m.RateTip.SetActive(true);
		m.HelpCloseBtn();
		m.RateCloseBtn();
		Assert.False(m.HelpTip.activeSelf || m.RateTip.activeSelf);
		m.RateTip.SetActive(true);
		m.RateBtn();
		Assert.False(m.RateTip.activeSelf);
		Assert.EndsWith("bomberFighterLite", Application.lastURL);
		m.GetFullGameBtn();
		Assert.EndsWith("bomberFighterPro", Application.lastURL);
		// GetRange(1, 3) skips the first event sent, so only the three button events are compared.
		Assert.Equal(new[] { "design | Game Rate Close | 1", "design | Game Rate | 1", "design | Game Get Full Game | 1" }, GA_Wrapper.sent.GetRange(1, 3));
	}
}
