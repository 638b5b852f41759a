/*
 * Unlocks a menu button once the score is high enough. A coroutine started in Start polls
 * GameData.gD.score once a second. When this object's name and threshold match, it hides the
 * object's first three children and enables its Button, and it keeps repeating this every second
 * afterwards.
 */
using UnityEngine;
using System.Collections;

public class PlaneUnlockControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		StartCoroutine(SetText());
		
	}
	
	//display plane name if unlocked
	public IEnumerator  SetText(){
		
		bool b = true;
		
		while(b){
			
			int scr = GameData.gD.score;
			
			// Thresholds are PlaneBBtn 15000, PlaneCBtn and Lvl2Btn 50000, and Lvl3Btn 125000. For
			// example, a score of 60000 unlocks all but Lvl3Btn. An object with any other name
			// never unlocks.
			if(this.name == "PlaneBBtn" && scr >= 15000){
				// The button needs at least three children, or GetChild throws.
				this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
				this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
				this.GetComponent<UnityEngine.UI.Button>().enabled = true;
		    }
			
			if(this.name == "PlaneCBtn" && scr >= 50000){
				this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
				this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
				this.GetComponent<UnityEngine.UI.Button>().enabled = true;
		    }
			
			if(this.name == "Lvl2Btn" && scr >= 50000){
				this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
				this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
				this.GetComponent<UnityEngine.UI.Button>().enabled = true;
			}
			
			if(this.name == "Lvl3Btn" && scr >= 125000){
				this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
				this.gameObject.transform.GetChild(2).gameObject.SetActive(false);
				this.GetComponent<UnityEngine.UI.Button>().enabled = true;
			}
			
			yield return new WaitForSeconds(1f);
		}
	}

}
