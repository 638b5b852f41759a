/*
 * Fades the sprite out from opaque; Fade(true) turns it back in, and reaching full opacity loads
 * ControlScene, while Fade(false) resumes fading out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FaderMenu : MonoBehaviour {
	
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
				SceneManager.LoadScene("ControlScene");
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

	public void Fade(bool value) {
		state = value;
	}

}
