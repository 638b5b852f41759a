using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Goes on from LoadingScene to the menu, and from LoadingGameScene to the level the menu stored.
/// </summary>
public class LoadingObject : MonoBehaviour {

	void Start () {
		if (SceneManager.GetActiveScene().name == "LoadingScene") SceneManager.LoadScene("MenuScene");
		if (SceneManager.GetActiveScene().name == "LoadingGameScene") SceneManager.LoadScene("GameLvl" + GameData.gD.level + "Scene");
	}
	
}
