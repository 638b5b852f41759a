using UnityEngine;
using System.Collections;

public class ScoreText : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
		StartCoroutine(SetText());

	}


	//set scores to display
	public IEnumerator  SetText(){

		bool b = true;
		while(b){

			// Waits before the first update, so the text set in the scene shows for about a
			// second.
			yield return new WaitForSeconds(1.0f);
			this.GetComponent<UnityEngine.UI.Text>().text = GameData.gD.score.ToString();

		}
	}

}
