/*
 * Runs one play session. Start reads the level's spawn points and the chosen plane, sets weapon
 * caps and dims unusable weapon buttons, spawns the player and starts an endless enemy spawn
 * coroutine. Update refills cannon and bomb one unit per reload interval, up to the current
 * capacity. UI handlers fire weapons, pause, leave or restart, and other objects report back
 * through AddScore, the Add pickups, PlayerDeath and RemoveEnemy. Each spawned enemy is handed
 * this object and the plane name through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GameAnalyticsSDK;

[RequireComponent (typeof (AudioSource))]
public class Manager : MonoBehaviour {

	/// <summary>
	/// Current player instance; weapon handlers check it so nothing fires while the player is dead
	/// and awaiting respawn.
	/// </summary>
	GameObject playerObject;
	Player playerScript;

	public GameObject cameraOjbect;
	public GameObject canonBtn;
	public GameObject bombBtn;
	public GameObject rocketBtn;
	public GameObject missileBtn;
	public GameObject nukeBtn;
	
	public float spawnTime;
	public float spawnMin;
	public float spawnInc;
	public int spawnMax;
	/// <summary>
	/// Overwritten in Start from the LevelSpecific object, so values set here in the inspector do
	/// not survive.
	/// </summary>
	public GameObject[] spawnPosition;
	public GameObject jetSpawn;
	public GameObject spawnPlayer;
	/// <summary>
	/// Enemies spawned so far minus RemoveEnemy calls; SpawnEnemy only spawns while this is below
	/// spawnMax.
	/// </summary>
	int spawnQty;

	public int life;
	/// <summary>
	/// Rounds ready to fire; canonQty below is the magazine size that Update refills toward.
	/// </summary>
	public int canon;
	public int bomb;
	public int rocket;
	public int missile;
	public int nuke;

	public int score;
	/// <summary>
	/// Capacity for canon refills, reset to 5 on death; it only grows through AddCanon, which caps
	/// it against canonMax.
	/// </summary>
	public int canonQty;
	public int bombQty;
	/// <summary>
	/// Caps on pickups: canonMax and bombMax limit the capacities, while rocketMax, missileMax and
	/// nukeMax limit the counts directly, since those weapons never refill.
	/// </summary>
	int canonMax;
	int bombMax;
	int rocketMax;
	int missileMax;
	int nukeMax;

	string plane;
	/// <summary>
	/// Exclusive upper bound of the enemy-type roll in SpawnEnemy; raising it from 40 to 42 adds
	/// the AI plane to the pool.
	/// </summary>
	int spawnType;

	public float canonReloadTime;
	public float bombReloadTime;
	float canonReloadTimer;
	float bombReloadTimer;

	public Text canonText;
	public Text bombText;
	public Text rocketText;
	public Text missileText;
	public Text nukeText;
	public Text lifeText;
	public Text scoreText;

	public GameObject FinishReward;
	public GameObject FinishGameOver;
	public GameObject FinishHighScore;
	public GameObject HelpTip;
	public GameObject RateTip;
	public GameObject OptionsMenu;

	AudioSource[] aSources;
	AudioSource canonFire;
	AudioSource bombFire;
	AudioSource rocketFire;
	AudioSource missileFire;

	/// <summary>
	/// Set once the reward panel has been shown, so a second final death goes straight to the
	/// game-over panels.
	/// </summary>
	bool rewarded;

	// Use this for initialization
	void Start () {
		// Found by object name, so each game scene needs an object called LevelSpecific carrying
		// this component.
		LevelSpecific levelData = GameObject.Find("LevelSpecific").GetComponent<LevelSpecific>();

		spawnPosition = levelData.spawnPosition;
		jetSpawn = levelData.jetSpawn;
		spawnPlayer = levelData.spawnPlayer;

		lifeText.text = life.ToString ();
		rocketText.text = rocket.ToString ();
		missileText.text = missile.ToString ();
		nukeText.text = nuke.ToString ();
		bombText.text = bomb.ToString ();
		canonText.text = canon.ToString ();

		// Inspector defaults, overwritten by the plane branches below; if the plane matches none
		// of them, these stay and the other maxes and spawnType stay 0.
		canonMax = canon;
		bombMax = bomb;

		plane = GameData.gD.plane;

		if (plane == "PlaneA"){
			canonMax = 12;
			bombMax = 6;
			rocketMax = 0;
			missileMax = 0;
			nukeMax = 0;
			// Weapons this plane cannot use are drawn at alpha 0.1; PlaneD dims none.
			rocketBtn.GetComponent<Image>().color = new Color(1,1,1,.1f);
			missileBtn.GetComponent<Image>().color = new Color(1,1,1,.1f);
			nukeBtn.GetComponent<Image>().color = new Color(1,1,1,.1f);
			rocketText.color = new Color(1,1,1,.1f);
			missileText.color = new Color(1,1,1,.1f);
			nukeText.color = new Color(1,1,1,.1f);
			spawnType = 40;
		}
		else if (plane == "PlaneB"){
			canonMax = 12;
			bombMax = 8;
			rocketMax = 8;
			missileMax = 0;
			nukeMax = 0;
			missileBtn.GetComponent<Image>().color = new Color(1,1,1,.1f);
			nukeBtn.GetComponent<Image>().color = new Color(1,1,1,.1f);
			missileText.color = new Color(1,1,1,.1f);
			nukeText.color = new Color(1,1,1,.1f);
			spawnType = 40;
		}
		else if (plane == "PlaneC"){
			canonMax = 12;
			bombMax = 10;
			rocketMax = 10;
			missileMax = 10;
			nukeMax = 0;
			nukeBtn.GetComponent<Image>().color = new Color(1,1,1,.1f);
			nukeText.color = new Color(1,1,1,.1f);
			spawnType = 42;
		}
		else if (plane == "PlaneD"){
			canonMax = 12;
			bombMax = 12;
			rocketMax = 12;
			missileMax = 12;
			nukeMax = 12;
			spawnType = 42;
		}


		// Runs after plane and spawnPlayer are set, because Restart loads the prefab by the plane
		// name at that spawn point.
		Restart ();

		SpawnStart();
		StartCoroutine (SpawnEnemy());

		// The count is read before it is incremented, so 0 means a first game (help tip) and 10
		// the eleventh (rate prompt).
		int noPlays = GameData.gD.noPlays;

		GameAnalytics.NewDesignEvent("Game Started", noPlays);

		if (noPlays == 0){
			HelpTip.SetActive(true);
		}

		if (noPlays == 10){
			RateTip.SetActive(true);
		}

		GameData.gD.noPlays++;
		GameData.gD.Save ();

		// Relies on at least four AudioSource components, in the order cannon, bomb, rocket,
		// missile; RequireComponent only guarantees one.
		aSources = GetComponents<AudioSource>();
		canonFire = aSources[0];
		bombFire = aSources[1];
		rocketFire = aSources[2];
		missileFire = aSources[3];
	}
	
	// Update is called once per frame
	void Update () {
	
		// Refills one round per canonReloadTime: with reload 0.5 and an empty magazine of 5, it is
		// full again about 2.5 s later.
		if (canon < canonQty) {
			if(Time.time > canonReloadTimer){
				canonReloadTimer = Time.time+canonReloadTime;
				canon++;
				canonText.text = canon.ToString();
			}
		}
		if (bomb < bombQty) {
			if(Time.time > bombReloadTimer){
				bombReloadTimer = Time.time+bombReloadTime;
				bomb++;
				bombText.text = bomb.ToString();
				// Un-fades the bomb button, which BombBtn faded when the count reached 0.
				bombBtn.SendMessage("Fade", false );
			}
		}
	}

	/// <summary>
	/// Clears every player and enemy by tag and spawns a fresh plane facing down-screen (180
	/// degrees on z); Destroy takes effect at the end of the frame, so the cleared objects still
	/// exist until then.
	/// </summary>
	public void Restart () {
		GameObject[] players;
		players = GameObject.FindGameObjectsWithTag("Player");
		for	(var i = 0 ; i < players.Length ; i ++) {     
			Destroy (players[i]);    
		}
		
		GameObject[] enemyG;
		enemyG = GameObject.FindGameObjectsWithTag("EnemyGround");
		for	(var i = 0 ; i < enemyG.Length ; i ++) {     
			Destroy (enemyG[i]);    
		}
		
		GameObject[] enemyA;
		enemyA = GameObject.FindGameObjectsWithTag("EnemyAir");
		for	(var i = 0 ; i < enemyA.Length ; i ++) {     
			Destroy (enemyA[i]);    
		}
		
		playerObject = Instantiate( Resources.Load(plane), spawnPlayer.transform.position, Quaternion.Euler( 0, 0, 180 )) as GameObject;
		playerObject.name = "PlayerBomber";
		playerScript = playerObject.GetComponent<Player>();
	}

	public void AddScore (int qty) {
		score += qty;
		scoreText.text = score.ToString ();
	}

	public void AddLife (int qty) {
		life += qty;
		lifeText.text = life.ToString ();
	}

	/// <summary>
	/// The cap is checked before adding, so capacity can pass canonMax: at 11 of 12, AddCanon(5)
	/// gives 16.
	/// </summary>
	public void AddCanon (int qty) {
		if (canonQty < canonMax) {
			canon += qty;
			canonQty += qty;
			canonText.text = canon.ToString ();
		}
	}

	public void AddBomb (int qty) {
		if (bombQty < bombMax) {
			bomb += qty;
			bombQty += qty;
			bombText.text = bomb.ToString ();
			bombBtn.SendMessage("Fade", false );
		}
	}

	/// <summary>
	/// Missiles, rockets and nukes have no separate capacity; the count itself is checked against
	/// the plane's max.
	/// </summary>
	public void AddMissile (int qty) {
		if (missile < missileMax) {
			missile += qty;
			missileText.text = missile.ToString ();
			missileBtn.SendMessage("Fade", false );
		}
	}

	public void AddRocket (int qty) {
		if (rocket < rocketMax) {
			rocket += qty;
			rocketText.text = rocket.ToString ();
			rocketBtn.SendMessage("Fade", false );
		}
	}

	public void AddNuke (int qty) {
		if (nuke < nukeMax) {
			nuke += qty;
			nukeText.text = nuke.ToString ();
			nukeBtn.SendMessage("Fade", false );
		}
	}

	public void MenuBtn () {
		// WaitForSeconds uses scaled time, so timeScale is restored before the fader runs;
		// otherwise it would stall if the options menu had paused the game.
		Time.timeScale = 1;
		GameData.gD.SetScore (score);
		GameObject.Find("Fader").SendMessage("Fade", "MenuScene" );
	}

	public void OptionsBtn () {
		// Toggles pause: opening the menu sets timeScale to 0 and closing it sets it back to 1.
		if (OptionsMenu.activeSelf) {
			OptionsMenu.SetActive(false);
			Time.timeScale = 1;
		}
		else {
			OptionsMenu.SetActive(true);
			Time.timeScale = 0;
		}
	}

	public void RestartBtn () {
		Time.timeScale = 1;
		GameObject.Find("Fader").SendMessage("Fade", "Restart" );
	}

	
	public void GetFullGameBtn () {
		GameAnalytics.NewDesignEvent("Game Get Full Game", 1);
		// Opens a store page for the full game.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.sampledev.games.bomberFighterPro");
	}

	public void TypeABtn () {
		playerScript.SetType ("A");
	}

	public void TypeBBtn () {
		playerScript.SetType ("B");
	}

	public void HelpCloseBtn () {
		HelpTip.SetActive(false);
	}

	public void RateCloseBtn () {
		GameAnalytics.NewDesignEvent("Game Rate Close", 1);
		RateTip.SetActive(false);
	}

	public void RateBtn () {
		GameAnalytics.NewDesignEvent("Game Rate", 1);
		RateTip.SetActive(false);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.sampledev.games.bomberFighterLite");
	}


	/// <summary>
	/// Accepting the reward plays a video and continues the game with the starting loadout of 5
	/// cannon and 1 bomb, and no rockets, missiles or nukes; the respawn goes through SpawnPlayer
	/// after 1 s.
	/// </summary>
	public void RewardPlayBtn () {
		Debug.Log ("Reward Play");
		GameAnalytics.NewDesignEvent("Reward Play", 1);

		GameData.gD.PlayVideoB();

		life ++;
		FinishReward.SetActive(false);
		life--;
		lifeText.text = life.ToString ();
		
		bombBtn.SendMessage("Fade", false );

		canonQty = 5;
		bombQty = 1;
		canon = 5;
		canonText.text = canon.ToString ();
		bomb = 1;
		bombText.text = bomb.ToString ();
		rocket = 0;
		rocketText.text = rocket.ToString ();
		missile = 0;
		missileText.text = missile.ToString ();
		nuke = 0;
		nukeText.text = nuke.ToString ();

		StartCoroutine(SpawnPlayer(new Vector3(0,0,0), 1));
	}

	/// <summary>
	/// Declining the reward ends the game the same way as the no-reward branch of PlayerDeath.
	/// </summary>
	public void RewardCancelBtn () {
		Debug.Log ("Reward Cancel");
		GameAnalytics.NewDesignEvent("Reward Cancel", 1);
		FinishReward.SetActive(false);
		GameData.gD.SetScore(score);
		GameAnalytics.NewDesignEvent("Game Over", score);
		if (score < GameData.gD.score){
			FinishGameOver.SetActive(true);
		}
		else {
			FinishHighScore.SetActive(true);
		}
	}


	public void CanonBtn () {
		// Fires only with a full magazine and dumps it all at once, so the whole load goes in one
		// volley.
		if (playerObject && canon == canonQty) {
			canonBtn.SendMessage("Fade", false );
			canonReloadTimer = Time.time + canonReloadTime;
			// Keeps the button faded for (canon+1)*canonReloadTime: 5 rounds at 0.5 s gives 3 s,
			// about as long as the refill takes.
			StartCoroutine(DisableBtn(canonBtn, (canon+1)*canonReloadTime));
			StartCoroutine(MultiFire(canon, .05f));
		}
	}

	public void BombBtn () {
		if (playerObject && bomb > 0) {
			bombFire.Play ();
			GameObject instantWeapon = (GameObject)Instantiate( Resources.Load("WeaponBombA"), playerObject.transform.position, playerObject.transform.rotation );
			// The bomb inherits the player's current speed, so it falls forward rather than from a
			// standstill.
			instantWeapon.SendMessage( "SetVelocity", playerScript.GetSpeed() );
			bomb--;
			// Restarts the refill delay so a new bomb only arrives one full interval after the
			// last drop.
			bombReloadTimer = Time.time + bombReloadTime;
			bombText.text = bomb.ToString ();
			if (bomb == 0){
				bombBtn.SendMessage("Fade", true );
			}
		}
	}

	public void RocketBtn () {
		if (playerObject && rocket > 0) {
			rocketFire.Play ();
			GameObject instantWeapon = (GameObject)Instantiate( Resources.Load("WeaponRocketA"), playerObject.transform.position, playerObject.transform.rotation );
			instantWeapon.SendMessage( "SetVelocity", 30 );
			rocket--;
			rocketText.text = rocket.ToString ();
			if (rocket == 0){
				rocketBtn.SendMessage("Fade", true );
			}
		}
	}

	public void MissileBtn () {
		if (playerObject && missile > 0) {
			// Targets the nearest EnemyAir within 100 units; with no air enemies, or none in
			// range, nothing fires and the missile is kept.
			float nearestDist = 100;
			int nearestIndex = 0;
			GameObject[] objects = GameObject.FindGameObjectsWithTag("EnemyAir");
			if (objects.Length > 0){
				for (var i = 0 ; i < objects.Length ; i ++){
					float dist = Vector3.Distance(playerObject.transform.position, objects[i].transform.position);
					if (dist < nearestDist){
						nearestIndex = i;
						nearestDist = dist;
					}
				}
			
				if (nearestDist < 100){
					missileFire.Play ();
					GameObject instantWeapon = (GameObject)Instantiate( Resources.Load("WeaponMissileA"), playerObject.transform.position, playerObject.transform.rotation );
					// The missile starts along the player's heading, then is handed the target to
					// steer toward.
					instantWeapon.SendMessage( "SetAngle", playerObject.transform.rotation.eulerAngles.z );
					instantWeapon.SendMessage( "SetTarget", objects[nearestIndex] );
					missile--;
					missileText.text = missile.ToString ();
				}
				else {
					Debug.Log ("nothing to fire play sound");
				}
			}
		}
	}

	public void NukeBtn () {
		if (playerObject && nuke > 0) {
			bombFire.Play ();
			GameObject instantWeapon = (GameObject)Instantiate( Resources.Load("WeaponNukeA"), playerObject.transform.position, playerObject.transform.rotation );
			instantWeapon.SendMessage( "SetVelocity", playerScript.GetSpeed() );
			nuke--;
			nukeText.text = nuke.ToString ();
		}
	}

	/// <summary>
	/// While lives remain, takes one, resets the loadout to 5 cannon and 1 bomb, and respawns after
	/// 1 s. On the last death it shows the reward panel once if either interstitial is loaded, and
	/// otherwise records the score and shows the high-score panel unless the score is below
	/// GameData's stored score.
	/// </summary>
	public void PlayerDeath (Vector3 pos) {
		if (life > 0) {
			life --;
			lifeText.text = life.ToString ();
			
			bombBtn.SendMessage("Fade", false );

			canonQty = 5;
			bombQty = 1;
			canon = 5;
			canonText.text = canon.ToString ();
			bomb = 1;
			bombText.text = bomb.ToString ();
			rocket = 0;
			rocketText.text = rocket.ToString ();
			missile = 0;
			missileText.text = missile.ToString ();
			nuke = 0;
			nukeText.text = nuke.ToString ();

			StartCoroutine(SpawnPlayer(pos, 1));
		}
		else {
			if (!rewarded && (GameData.gD.LoadedInterstitualA() || GameData.gD.LoadedInterstitualB())){
				rewarded = true;
				FinishReward.SetActive(true);
			}
			else {
				GameData.gD.SetScore(score);
				GameAnalytics.NewDesignEvent("Game Over", score);
				if (score < GameData.gD.score){
					FinishGameOver.SetActive(true);
				}
				else {
					FinishHighScore.SetActive(true);
				}
			}
		}
	}

	public int GetPlayerScore () {
		return score;
	}

	/// <summary>
	/// Spawns after the delay at the level's spawnPlayer point, reassigning playerObject and
	/// playerScript for the weapon handlers.
	/// </summary>
	public IEnumerator SpawnPlayer (Vector3 pos, float time) {
		yield return new WaitForSeconds (time);
		if (pos.x < -165){
			pos.x = -120;
		}
		else if (pos.x > 165){
			pos.x = 120;
		}
		
		playerObject = Instantiate( Resources.Load(plane), spawnPlayer.transform.position, Quaternion.Euler( 0, 0, 180 )) as GameObject;
		playerObject.name = "PlayerBomber";
		playerScript = playerObject.GetComponent<Player>(); 
	}

	/// <summary>
	/// Fires qty shots time seconds apart, taking one round per shot; shots due while the player is
	/// dead are skipped but still count toward qty.
	/// </summary>
	public IEnumerator MultiFire (int qty , float time) {
		bool repeat = true;
		int count = 0;
		while (repeat) {
			count ++;
			if (count == qty){
				repeat = false;
			}
			if (playerObject) {
				canonFire.Play ();
				// A spread of -2 to 1.9 degrees, in tenths.
				Quaternion randomRotation = Quaternion.Euler(0, 0, playerObject.transform.rotation.eulerAngles.z+Random.Range(-20,20)/10f);
				GameObject instantWeapon = (GameObject)Instantiate( Resources.Load("WeaponCanonA"), playerObject.transform.position, randomRotation );
				instantWeapon.SendMessage( "SetVelocity", 50 );
				canon--;
				canonText.text = canon.ToString ();
			}
			yield return new WaitForSeconds (time);
		}
	}

	/// <summary>
	/// Fades the button, then unfades it after the delay, using the same Fade message as the ammo
	/// updates.
	/// </summary>
	public IEnumerator DisableBtn (GameObject btn, float time) {
		btn.SendMessage("Fade", true );
		yield return new WaitForSeconds (time);
		btn.SendMessage("Fade", false );
	}

	/// <summary>
	/// Loops for as long as the coroutine runs; it tries one spawn per tick and waits spawnTime
	/// between ticks even when spawnMax is reached.
	/// </summary>
	public IEnumerator SpawnEnemy () {
		bool repeat = true;
		while (repeat) {
			if (spawnQty < spawnMax){
				// Ground spawn point, chosen uniformly; it is used only for the types that do not
				// get their own position below.
				Vector3 pos = spawnPosition[Random.Range(0,spawnPosition.Length)].transform.position;
				float rot = 0;
			
				string spawnName = string.Empty;
			
				for (var i = 0 ; i < 1 ; i ++) {
					GameObject instantEnemy;
				
					// With spawnType 40 the roll is 0 to 39: jeep and tank 10 in 40 each,
					// anti-air, flak and missile launcher 5 each, helicopter 3 and fighter 2. With
					// 42, rolls 40 and 41 add the AI plane. With 0, Random.Range(0,0) returns 0,
					// so every spawn is a jeep.
					int enemyType = Random.Range(0,spawnType);

					if (enemyType >= 0 && enemyType < 10) {
						spawnName = "EnemyJeep";
					}
					if (enemyType >= 10 && enemyType < 20) {
						spawnName = "EnemyTank";
					}
					if (enemyType >= 20 && enemyType < 25) {
						spawnName = "EnemyAntiAir";
					}
					if (enemyType >= 25 && enemyType < 30) {
						spawnName = "EnemyFlak";
					}
					if (enemyType >= 30 && enemyType < 35) {
						spawnName = "EnemyMissileLauncher";
					}
					if (enemyType >= 35 && enemyType < 38) {
						spawnName = "EnemyHelicopter";
					}
					if (enemyType >= 38 && enemyType < 40) {
						spawnName = "EnemyFighter";
					}
					if (enemyType >= 40) {
						spawnName = "EnemyAiPlane";
					}
					if (spawnName == "EnemyHelicopter" || spawnName == "EnemyAiPlane") {
						// Helicopters and AI planes enter from the top edge (y 200) at a random x
						// from -200 to 199.
						instantEnemy = (GameObject)Instantiate( Resources.Load(spawnName), new Vector3 (Random.Range(-200,200), 200, 0), Quaternion.Euler( 0, 0, 0 )); 
					} 
					else if (spawnName == "EnemyFighter") {
						// Fighters enter from the left edge at a height between the level's
						// jetSpawn y and 120.
						instantEnemy = (GameObject)Instantiate( Resources.Load(spawnName), new Vector3 (-235, Random.Range(jetSpawn.transform.position.y,120f), 0), Quaternion.Euler( 0, rot, 0 )); 
					}
					else {
						instantEnemy = (GameObject)Instantiate( Resources.Load(spawnName), pos, Quaternion.Euler( 0, rot, 0 )); 
					}
					instantEnemy.SendMessage( "SetPlayerType", plane );
					instantEnemy.SendMessage( "SetManager", gameObject );
				
				}
				// Moves the interval by spawnInc each spawn, floored at spawnMin; with 3, -0.1 and
				// 1 it goes 2.9, 2.8 and so on down to 1 and stays there.
				spawnTime += spawnInc;
				if (spawnTime < spawnMin){
					spawnTime = spawnMin;
				}
				spawnQty ++;
			}
			yield return new WaitForSeconds (spawnTime);
		}
	}

	void SpawnStart () {
		// Only the level 0 scene gets four jeeps at fixed positions along the left side at start.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameLvl0Scene"){
			Debug.Log ("create startup");
			GameObject instantEnemy;
			instantEnemy = (GameObject)Instantiate( Resources.Load("EnemyJeep"), new Vector3 (-230, 7.1f, 0), Quaternion.Euler( 0, 0, 0 )); 
			instantEnemy.SendMessage( "SetPlayerType", plane );
			instantEnemy.SendMessage( "SetManager", gameObject );
			instantEnemy = (GameObject)Instantiate( Resources.Load("EnemyJeep"), new Vector3 (-210, 8.8f, 0), Quaternion.Euler( 0, 0, 0 )); 
			instantEnemy.SendMessage( "SetPlayerType", plane );
			instantEnemy.SendMessage( "SetManager", gameObject );
			instantEnemy = (GameObject)Instantiate( Resources.Load("EnemyJeep"), new Vector3 (-190, 12, 0), Quaternion.Euler( 0, 0, 0 )); 
			instantEnemy.SendMessage( "SetPlayerType", plane );
			instantEnemy.SendMessage( "SetManager", gameObject );
			instantEnemy = (GameObject)Instantiate( Resources.Load("EnemyJeep"), new Vector3 (-170, 13.7f, 0), Quaternion.Euler( 0, 0, 0 )); 
			instantEnemy.SendMessage( "SetPlayerType", plane );
			instantEnemy.SendMessage( "SetManager", gameObject );
		}
		else {
			Debug.Log ("no startup");
		}

		int type;
		for (var i = 0 ; i < 15 ; i ++) {
			// Random.Range with ints excludes the top, so this picks Cloud1 or Cloud2; clouds sit
			// at z -1.
			type = Random.Range(1,3);
			Instantiate( Resources.Load("Cloud"+type.ToString()), new Vector3 (Random.Range(-180,180), Random.Range(-90,120), -1), Quaternion.identity );
		}

	}

	/// <summary>
	/// Frees a slot under spawnMax so SpawnEnemy can place another enemy.
	/// </summary>
	public void RemoveEnemy () {
		spawnQty --;
	}
}
