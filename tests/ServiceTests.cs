/*
 * Checks the loading scenes, GameData's sign-in, leaderboard and achievement calls against the
 * Social API, and the text each analytics call sends to the wrapper. Some tests add GameData to a
 * bare object, so those calls run without any scene.
 */
using System.Linq;
using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
using GameAnalyticsSDK.Wrapper;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void LoadingScenesGoOnToTheMenuAndTheStoredLevel()
	{
		Host.Start();
		GameData.gD.level = 2;
		SceneManager.LoadScene("LoadingGameScene");
		Run(Host.Frame);
		Run(Host.Frame);
		Assert.Equal("GameLvl2Scene", Scene);
		SceneManager.LoadScene("LoadingScene");
		Run(2 * Host.Frame);
		Assert.Equal("MenuScene", Scene);
	}

	[Fact]
	public void SignInTakesRankAndAHigherBoardScore()
	{
		var data = new GameObject("GameData").AddComponent<GameData>();
		// Before sign-in, setting an achievement reports no progress.
		data.GPGSSetArchievement(2);
		Assert.Empty(Social.progress);
		data.ShowLeaderboard();
		// A board score of 900, below the local 1000, leaves the local score in place on connect,
		// which also sets rank 1; the later 5000 replaces it when read back.
		Social.localUser.Authenticate(ok => { });
		Social.ReportScore(900, "PLAY_GAMES_ID_6", ok => { });
		data.score = 1000;
		Assert.True(data.GPGSConnect());
		Assert.Equal((1, 1000), (data.rank, data.score));
		Social.ReportScore(5000, "PLAY_GAMES_ID_6", ok => { });
		data.GPGSGetScore();
		Assert.Equal(5000, data.score);

		// After sign-in, achievement 2 raises unlockedArch to 3, and a later call with 1 still
		// leaves a single reported entry.
		data.GPGSSetArchievement(2);
		Assert.Equal(3, data.unlockedArch);
		data.GPGSSetArchievement(1);
		Assert.Equal(new[] { "PLAY_GAMES_ID_3" }, Social.progress.Keys);
	}

	[Fact]
	public void SignedInAGameOverPutsTheBestScoreOnTheBoard()
	{
		GoogleMobileAds.Api.InterstitialAd.noFill = true;
		var m = Level();
		GameData.gD.SetScore(100);
		Social.LoadScores("PLAY_GAMES_ID_6", scores => Assert.Empty(scores));
		GameData.gD.GPGSConnect();
		(m.life, m.score) = (0, 400);
		Player.SendMessage("Damage", 1000);
		Run(0.1f);
		GameData.gD.GPGSGetScore();
		Social.LoadScores("PLAY_GAMES_ID_6", scores => Assert.Equal(400, scores.Single().value));
		Assert.Equal(1, GameData.gD.rank);
	}

	[Fact]
	public void LeaderboardShowsOnlyWhenConnected()
	{
		var data = new GameObject("GameData").AddComponent<GameData>();
		var output = new System.IO.StringWriter();
		// Console output is captured across a leaderboard call before and after connecting, then
		// restored; exactly one line says the board was shown.
		System.Console.SetOut(output);
		data.ShowLeaderboard();
		data.GPGSConnect();
		data.ShowLeaderboard();
		System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Single(output.ToString().Split('\n'), l => l.Contains("Leaderboard shown"));
	}

	[Fact]
	public void EachAnalyticsEventReachesTheWrapper()
	{
		// Missing optional parts appear as empty fields, as in the trailing separator after the
		// two progression levels.
		GameAnalytics.NewDesignEvent("Game Started", 3);
		GA_Design.NewEvent("Menu");
		GA_Business.NewEvent("USD", 99, "plane", "PlaneD", "shop");
		GA_Business.NewEventGooglePlay("USD", 99, "plane", "PlaneD", "shop", "r", "s");
		GA_Error.NewEvent(GAErrorSeverity.Warning, "low");
		GA_Progression.NewEvent(GAProgressionStatus.Start, "Lvl1", "Wave2");
		GA_Progression.NewEvent(GAProgressionStatus.Complete, "Lvl1", 0);
		GA_Resource.NewEvent(GAResourceFlowType.Sink, "coins", 5, "weapon", "bomb");
		Assert.Equal(new[] {
			"design | Game Started | 3", "design | Menu", "business | USD | 99 | plane | PlaneD | shop",
			"business | USD | 99 | plane | PlaneD | shop | r | google_play | s", "error | Warning | low",
			"progression | Start | Lvl1 | Wave2 | ", "progression | Complete | Lvl1 |  |  | 0", "resource | Sink | coins | 5 | weapon | bomb" }, GA_Wrapper.sent);
	}
}
