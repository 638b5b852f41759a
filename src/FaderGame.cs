/*
 * Fades out on start and, once Fade names a scene, fades back in, then calls PlayVideoA and loads
 * that scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FaderGame : MonoBehaviour {
	
	public float speed;

	bool state;
	string scene; 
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
				SceneManager.LoadScene(scene);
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

	public void Fade(string value) {
		state = true;
		// Restart is replaced by the active scene's name, so the current scene reloads.
		if (value == "Restart") {
			value = SceneManager.GetActiveScene().name;
		}
		scene = value;

	}

}
