/*
 * Keeps one persistent game-state object alive across scene loads, holding player settings and
 * progress, mirroring them to a JSON file in the app's persistent data folder, and passing scores,
 * ranks and achievements through Unity's Social API once sign-in succeeds. On its first Awake it
 * claims the static gD slot, starts loading two interstitial ads, then restores saved fields with
 * Load; later copies destroy themselves. Score reporting, achievements and the leaderboard depend
 * on IsConnectedToGoogleServices, which only the GPGSConnect callback sets. Each ad play method
 * shows its own interstitial when loaded, otherwise falls back to the other one, then requests a
 * replacement for the ad it showed.
 */
using System.IO;
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.GameCenter;

using GoogleMobileAds.Api;

public class GameData : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; any later instance finds it non-null and destroys
    /// its own game object.
    /// </summary>
    public static GameData gD;
    /// <summary>
    /// Only set true inside the GPGSConnect authentication callback when the returned user id is
    /// non-empty; nothing here sets it back to false.
    /// </summary>
    public bool IsConnectedToGoogleServices;
    public string GPGSId;

    public string plane = "PlaneA";
    public bool sound = true;
    public string controlType = "A";
    public int level = 1;
    public int score = 0;
    public int rank = 0;
    /// <summary>
    /// Index of the next achievement to report: GPGSSetArchievement reports only when its n is at
    /// or above this value, then sets it to n + 1.
    /// </summary>
    public int unlockedArch = 0;
    public int noPlays = 0;
    public bool dev = false;

    InterstitialAd interstitialA;
    InterstitialAd interstitialB;

    // Use this for initialization
    void Awake()
    {
        if (gD == null)
        {

            // Keeps this object when scenes change, so the loaded state and both ad objects
            // outlive the scene that created them.
            DontDestroyOnLoad(this.gameObject);

            gD = this;
            // Both ads are created here so PlayVideoA and PlayVideoB have objects to call; without
            // these requests the interstitial fields would be null.
            RequestInterstitialA();
            RequestInterstitialB();
            Load();

        }
        else
        {
            Destroy(this.gameObject);

        }

    }
    /// <summary>
    /// Keeps the higher of m and the stored score, e.g. stored 120 and m 90 leaves 120; the kept
    /// best is still reported and saved even when m is lower.
    /// </summary>
    public void SetScore(int m)
    {
        Debug.Log("SetScore, new = " + m + " old = " + score);
        if (m > score)
        {
            score = m;
        }
        if (IsConnectedToGoogleServices)
        {
            // Uses the same leaderboard id that GPGSGetScore reads back from.
            Social.ReportScore(score, "PLAY_GAMES_ID_6", (bool success) => { });
        }
        Save();
    }
    public void ShowLeaderboard()
    {
        if (IsConnectedToGoogleServices)
        {
            Social.ShowLeaderboardUI();
        }
    }
    private void OnDisable()
    {
       
    }
    /// <summary>
    /// Copies every persisted field into a gameDataClass and overwrites gameData.dat with its JSON;
    /// state outside gameDataClass, such as the connection flag and GPGSId, is not saved.
    /// </summary>
    public void Save()
    {
        Debug.Log("Save GameData");
        gameDataClass data = new gameDataClass();
        

        data.score = score;
        data.rank = rank;
        data.unlockedArch = unlockedArch;
        data.noPlays = noPlays;
        
        data.plane = plane;
        data.dev = dev;
        data.sound = sound;
        data.controlType = controlType;
        data.level = level;
        Debug.Log("score from savedata = " + data.score + " and recorded as " + score);
        File.WriteAllText(Application.persistentDataPath + "/gameData.dat", JsonUtility.ToJson(data));
    }
    public void Load()
    {
        Debug.Log("Load GameData");
        // With no file yet, the field initializers stay in effect, e.g. plane "PlaneA", level 1
        // and sound on.
        if (File.Exists(Application.persistentDataPath + "/gameData.dat"))
        {
            string text = File.ReadAllText(Application.persistentDataPath + "/gameData.dat");
            gameDataClass data;
            // Malformed JSON makes JsonUtility throw ArgumentException; returning here keeps all
            // current values instead of applying some of them.
            try
            {
                data = JsonUtility.FromJson<gameDataClass>(text);
            }
            catch (ArgumentException)
            {
                return;
            }
            if (data == null)
            {
                return;
            }

            score = data.score;
            rank = data.rank;
            unlockedArch = data.unlockedArch;
            noPlays = data.noPlays;
            
            plane = data.plane;
            dev = data.dev;
            sound = data.sound;
            controlType = data.controlType;
            level = data.level;
  
            Debug.Log("score from loaddata = " + data.score + " and recorded as " + score);
        }
    }

    /// <summary>
    /// Returns the flag as it stands when the call returns, so it reflects this attempt only if the
    /// authentication callback has already run.
    /// </summary>
    public bool GPGSConnect()
    {
        
        if (!IsConnectedToGoogleServices)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                GPGSId = Social.localUser.id;
                // Success is judged by a non-empty user id, not by the callback's success
                // argument; on success the leaderboard entry is fetched to sync rank and score.
                if (GPGSId.Length > 0)
                {
                    IsConnectedToGoogleServices = true;
                    GPGSGetScore();
                }
            });

        }
        return IsConnectedToGoogleServices;
    }
    /// <summary>
    /// n indexes achIds, so valid values are 0 to 5; unlockedArch moves to n + 1 inside the report
    /// callback whatever its success flag is.
    /// </summary>
    public void GPGSSetArchievement(int n)
    {
        string[] achIds = new string[6];
        achIds[0] = "PLAY_GAMES_ID_1";
        achIds[1] = "PLAY_GAMES_ID_2";
        achIds[2] = "PLAY_GAMES_ID_3";
        achIds[3] = "PLAY_GAMES_ID_4";
        achIds[4] = "PLAY_GAMES_ID_5";
        achIds[5] = "PLAY_GAMES_ID_6";
        if (IsConnectedToGoogleServices)
        {
            if (unlockedArch <= n)
            {
                Social.ReportProgress(achIds[n], 100.00f, (bool success) =>
                {


                    unlockedArch = n + 1;

                });
            }
        }
    }
    public void GPGSGetScore()
    {
        Debug.Log("Attempting to get score data");
        if (IsConnectedToGoogleServices)
        {
            // Scans the loaded scores for the signed-in user's entry, takes its rank and raises
            // the local score when the board value is higher, e.g. local 50 and board 80 gives 80;
            // the long value is cast to int and not saved here.
            Social.LoadScores("PLAY_GAMES_ID_6", scores => {

                if (scores.Length > 0)
                {
                    for (int i = 0; i < scores.Length; i++)
                    {
                        if (scores[i].userID == GPGSId)
                        {


                            rank = scores[i].rank;
                            if (score < scores[i].value)
                            {
                                score = (int)scores[i].value;

                            }

                        }
                    }
                }
            });
        }
    }
    /// <summary>
    /// Shows ad A if loaded, otherwise shows ad B without checking it; the shown ad is then
    /// requested again so a fresh one starts loading.
    /// </summary>
    public void PlayVideoA()
    {
        if (interstitialA.IsLoaded())
        {
            Debug.Log("show ad A");
            interstitialA.Show();
            Debug.Log("show ad A finsihed");
            RequestInterstitialA();
        }
        else
        {
            Debug.Log("show ad B");
            interstitialB.Show();
            Debug.Log("show ad B finsihed");
            RequestInterstitialB();
        }
    }
    /// <summary>
    /// Lets callers check readiness before choosing PlayVideoA.
    /// </summary>
    public bool LoadedInterstitualA()
    {
        return (interstitialA.IsLoaded());
    }
    /// <summary>
    /// Replaces interstitialA with a new InterstitialAd and starts loading it with a default
    /// request; the previous object is dropped.
    /// </summary>
    private void RequestInterstitialA()
    {

        Debug.Log("Request Interstitial A");
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_A";

        // Initialize an InterstitialAd.
        this.interstitialA = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitialA.LoadAd(request);
    }
    /// <summary>
    /// Same flow as PlayVideoA with B preferred and A as the fallback.
    /// </summary>
    public void PlayVideoB()
    {
        if (interstitialB.IsLoaded())
        {
            Debug.Log("show ad B");
            interstitialB.Show();
            Debug.Log("show ad B finsihed");
            RequestInterstitialB();
        }
        else
        {
            Debug.Log("show ad A");
            interstitialA.Show();
            Debug.Log("show ad A finsihed");
            RequestInterstitialA();
        }

    }
    public bool LoadedInterstitualB()
    {
        return (interstitialB.IsLoaded());
    }
    private void RequestInterstitialB()
    {

        Debug.Log("Request Interstitial B");
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_B";

        // Initialize an InterstitialAd.
        this.interstitialB = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitialB.LoadAd(request);
    }

}


/// <summary>
/// Shape written by Save and read by Load through JsonUtility; field names form the JSON keys, so
/// renaming one stops older saves from restoring that field.
/// </summary>
[Serializable]
class gameDataClass
{
    public int score;
    public int rank;
    public int unlockedArch;
    public int noPlays;
 
    public string plane;
    public bool dev;
    public bool sound;
    public string controlType;
    public int level;
}
