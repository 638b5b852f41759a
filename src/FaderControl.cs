/*
 * Starts opaque and fades out until Fade stores the chosen control type in GameData.gD and turns
 * the fade back in; once alpha reaches 1 it calls PlayVideoA and loads LoadingGameScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FaderControl : MonoBehaviour {
	
	public float speed;

	bool state;
	SpriteRenderer sprite;

	float alpha = 1.0f;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
		sprite.color = new Color(1, 1, 1, 1);
	}

	void Update() {
		if (state == true) {
			alpha += speed * Time.deltaTime;
			if (alpha > 1.0f) {
				alpha = 1.0f;
				GameData.gD.PlayVideoA();
				SceneManager.LoadScene("LoadingGameScene");
			}
		}
		else {
			alpha -= speed * Time.deltaTime;
			if (alpha < 0.0f) {
				alpha = 0;
			}
		}
		sprite.color = new Color(1, 1, 1, alpha);
	}

	public void Fade(string val) {
		GameData.gD.controlType = val;
		state = true;
	}

}
