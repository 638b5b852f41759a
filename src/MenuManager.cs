/*
 * Runs the main menu behind a live demo. Start scatters three clouds, launches endless coroutines
 * spawning enemies and bombs, and positions the plane marker. Buttons call the public methods to
 * swap title widgets for pickers, store the chosen plane or level on GameData.gD, open external
 * pages, or start the fader. Loaded prefabs must handle the SetDemo, SetLimit and SetManager
 * messages.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {

	//spawn enemies time
	public float spawnTime;
	public float bombTime;

	public GameObject BtnPlay; //play btn
	public GameObject BtnFb; //fb btn
	public GameObject Logo; //game logo
	public GameObject Highscore; //highscore
	
	public GameObject BtnPlaneA;
	public GameObject BtnPlaneB;
	public GameObject BtnPlaneC;
	public GameObject BtnPlaneD;
	public GameObject BtnPlaneE;
	public GameObject PlaneSelected; //shows what plane is selected

	public GameObject Lvl1Btn;
	public GameObject Lvl2Btn;
	public GameObject Lvl3Btn;

	// Use this for initialization
	void Start () {

		SpawnStart();

		//spawn enemies
		StartCoroutine(SpawnEnemy());
		StartCoroutine(SpawnBomb());

		//set selected plane
		SetPlaneSelected();

	}

	public IEnumerator SpawnEnemy(){
		
		bool b = true;
		
		//define spawn xy pos
		float xpos = -27; 
		float ypos = -27;
		
		while(b){
			
			//set generic prefab type
			string enemyType = string.Empty;
			
			// j is 0 to 49. Jeep, tank, anti-air and missile launcher each get 10 of 50 values
			// (20%), and helicopter and fighter get 5 each (10%). For example, j = 42 gives
			// EnemyHelicopter.
			int j = Random.Range(0, 50);
			
			if(j >= 0 && j < 10){ //10
				enemyType = "EnemyJeep"; 
			}
			if(j >= 10 && j < 20){ //10
				enemyType = "EnemyTank"; 
			}
			if(j >= 20 && j < 30){//10
				enemyType = "EnemyAntiAir";
			}
			if(j >= 30 && j < 40){//10
				enemyType = "EnemyMissileLauncher";
			}
			if(j >= 40 && j < 45){//5
				enemyType = "EnemyHelicopter";
			}
			if(j >= 45){//5
				enemyType = "EnemyFighter";
			}

			//instantiate
			GameObject _enemy;
			// Helicopters and fighters spawn at a random integer height from -20 to -11, because
			// integer Random.Range excludes its upper bound. Ground units use ypos, which is -27.
			if(enemyType == "EnemyHelicopter"){
				_enemy = (GameObject)Instantiate(Resources.Load(enemyType), new Vector3(xpos, Random.Range(-20,-10), 0), Quaternion.Euler(0, 0,0));
			}
			else if(enemyType == "EnemyFighter"){
				_enemy = (GameObject)Instantiate(Resources.Load(enemyType), new Vector3(xpos, Random.Range(-20,-10), 0), Quaternion.Euler(0, 0,0));
			}
			else{
				_enemy = (GameObject)Instantiate(Resources.Load(enemyType), new Vector3(xpos, ypos, 0), Quaternion.Euler(0, 0,0));
			}

			_enemy.SendMessage("SetDemo", true);
			_enemy.SendMessage("SetLimit", 30);
			_enemy.SendMessage("SetManager", this.gameObject);			

			// Waits spawnTime seconds between spawns. The loop never ends, so spawning stops only
			// when the coroutine is stopped or the object is destroyed.
			yield return new WaitForSeconds(spawnTime);
		}		
	}

	/// <summary>
	/// Swaps the title screen for the plane and level selection buttons. Every referenced object
	/// must be assigned, or this throws.
	/// </summary>
	public void PlayBtn(){

		BtnPlay.SetActive(false);
		BtnFb.SetActive(false);
		Logo.SetActive(false);
		Highscore.SetActive(false);

		BtnPlaneA.SetActive(true);
		BtnPlaneB.SetActive(true);
		BtnPlaneC.SetActive(true);
		BtnPlaneD.SetActive(true);
		BtnPlaneE.SetActive(true);
		PlaneSelected.SetActive(true);

		Lvl1Btn.SetActive(true);
		Lvl2Btn.SetActive(true);
		Lvl3Btn.SetActive(true);

	}

	public void FbBtn(){
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https%3A//fanpage.example/");
	}

	public void ViewLeaderboardBtn(){
		Debug.Log("view GPGS leaderboard");
		GameData.gD.ShowLeaderboard();
	}

	public void GetFullGameBtn(){
		Debug.Log("get full game");
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Menu Get Full Game", 1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.rentanix.games.bomberFighterPro");
	}

	/// <summary>
	/// The marker moves only for the values PlaneA to PlaneE. Any other string is stored but leaves
	/// the marker where it was.
	/// </summary>
	public void PlaneBtn(string p){
		GameData.gD.plane = p;
		SetPlaneSelected();
	}

	public void LevelBtn(int l){
		GameData.gD.level = l;
		// Looks up an object named Fader on each call. If none exists, Find returns null and this
		// line throws.
		GameObject.Find("Fader").SendMessage("Fade",true);
	}

	void SetPlaneSelected(){
		
		if(GameData.gD.plane == "PlaneA") PlaneSelected.transform.position = BtnPlaneA.transform.position;
		if(GameData.gD.plane == "PlaneB") PlaneSelected.transform.position = BtnPlaneB.transform.position;
		if(GameData.gD.plane == "PlaneC") PlaneSelected.transform.position = BtnPlaneC.transform.position;
		if(GameData.gD.plane == "PlaneD") PlaneSelected.transform.position = BtnPlaneD.transform.position;
		if(GameData.gD.plane == "PlaneE") PlaneSelected.transform.position = BtnPlaneE.transform.position;
		
	}

	public IEnumerator SpawnBomb(){

		bool b = true;
		
		float xpos = 24;
		
		while(b){
			// The wait comes first, so the first bomb appears only after bombTime seconds.
			yield return new WaitForSeconds(bombTime);
			string type = string.Empty;
			// j is 0 to 10. Values 0 to 9 (10 in 11) give a regular bomb, and only 10 (1 in 11)
			// gives a nuke.
			int j = Random.Range(0, 11);

			if(j >= 0 && j < 10) type = "WeaponBombA"; 
			if(j >= 10) type = "WeaponNukeA";

			//instantiate
			Instantiate(Resources.Load(type), new Vector3(Random.Range(-xpos,xpos), 0, 0), Quaternion.Euler(0, 0, 270));

		}

	}

	void SpawnStart(){
		for(int k = 0; k < 3; k++){

			//set type
			int j = Random.Range(1, 3);

			GameObject cloud = (GameObject)Instantiate(Resources.Load("Cloud"+j.ToString()), new Vector3(Random.Range(-39,39), 
			                                                                                     Random.Range(-5,-18), 0), Quaternion.identity);
			cloud.SendMessage("SetLimit", 40);
			
		}
	}
	
	//remove enemy (demo)
	public void RemoveEnemy(){
				
	}

}
