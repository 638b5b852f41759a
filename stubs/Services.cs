// Stand-ins for the services that src/ uses: the games service (sign-in, achievements,
// leaderboards), the ads SDK, the analytics SDK's wrapper, the on-screen stick and the SVG
// renderer. Nothing leaves this machine: each keeps what it is given and logs what it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>
	/// Keeps in memory what the game reports to the social, ad and analytics services so tests can
	/// read it back.
	/// </summary>
	public static class Social
	{
		static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
		/// <summary>HOST: the progress reported for each achievement.</summary>
		public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public static LocalUser localUser { get; private set; } = new LocalUser();

		/// <summary>
		/// Callbacks here run at once with true, before the call returns, while on a device the
		/// real Social API reports later and can fail.
		/// </summary>
		public static void ReportProgress(string achievementID, double percent, Action<bool> callback)
		{
			progress[achievementID] = percent;
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!boards.ContainsKey(board)) boards[board] = new Dictionary<string, long>();
			boards[board][localUser.id] = score;
			callback(true);
		}

		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			var kept = boards.GetValueOrDefault(board, new Dictionary<string, long>()).OrderByDescending(s => s.Value).ToList();
			callback(kept.Select((s, i) => (IScore)new Score { userID = s.Key, value = s.Value, rank = i + 1 }).ToArray());
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Leaderboard shown");
			foreach (var board in boards.Keys) LoadScores(board, scores => { foreach (var s in scores) Debug.Log($"{board} {s.rank} {s.userID} {s.value}"); });
		}

		internal static void Reset()
		{
			boards.Clear();
			progress.Clear();
			localUser = new LocalUser();
		}

		class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
			public int rank { get; set; }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string userID { get; }
		long value { get; }
		int rank { get; }
	}

	public class LocalUser
	{
		public string id { get; private set; } = "";

		/// <summary>
		/// Sign-in here always succeeds at once and gives the fixed id.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			id = "local-player";
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform { }
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		/// <summary>HOST: the ad network has nothing to fill, so requests load nothing.</summary>
		public static bool noFill;
		/// <summary>HOST: the ad unit last shown.</summary>
		public static string lastShown;
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
		/// <summary>
		/// Loading finishes synchronously here, while the real SDK loads in the background, so
		/// IsLoaded is true right after LoadAd unless noFill is set.
		/// </summary>
		public void LoadAd(AdRequest request) => loaded = !noFill;
		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			UnityEngine.Debug.Log("Ad shown: " + (lastShown = adUnitId));
			loaded = false;
		}
	}
}

namespace GameAnalyticsSDK
{
	public enum GAErrorSeverity { Undefined, Debug, Info, Warning, Error, Critical }
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }
	public enum GAResourceFlowType { Undefined, Source, Sink }
}

namespace GameAnalyticsSDK.Wrapper
{
	public static class GA_Wrapper
	{
		/// <summary>HOST: every event sent, as its kind and fields joined by " | ".</summary>
		public static readonly List<string> sent = new List<string>();

		static void Send(params object[] fields)
		{
			string e = string.Join(" | ", fields);
			UnityEngine.Debug.Log("Analytics: " + e);
			sent.Add(e);
		}

		public static void AddBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType) =>
			Send("business", currency, amount, itemType, itemId, cartType);
		public static void AddBusinessEventWithReceipt(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string store, string signature) =>
			Send("business", currency, amount, itemType, itemId, cartType, receipt, store, signature);
		public static void AddDesignEvent(string eventName, float eventValue) => Send("design", eventName, eventValue);
		public static void AddDesignEvent(string eventName) => Send("design", eventName);
		public static void AddErrorEvent(GAErrorSeverity severity, string message) => Send("error", severity, message);
		public static void AddProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03) =>
			Send("progression", status, progression01, progression02, progression03);
		public static void AddProgressionEventWithScore(GAProgressionStatus status, string progression01, string progression02, string progression03, int score) =>
			Send("progression", status, progression01, progression02, progression03, score);
		public static void AddResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) =>
			Send("resource", flowType, currency, amount, itemType, itemId);
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		/// <summary>The on-screen stick's side: where it is pushed.</summary>
		public static void SetAxis(string name, float value) => axes[name] = value;
	}
}

namespace SVGImporter
{
	public class SVGRenderer : UnityEngine.Component
	{
		public UnityEngine.Color color = new UnityEngine.Color(1, 1, 1);
	}
}
