/*
 * Starts opaque and fades out for 2 seconds, after which FadeOutTimer turns the fade back in, and
 * full opacity loads LoadingScene; while loading is true, alpha is held where it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FaderSplash : MonoBehaviour {
	
	public float speed;

	bool state;
	SpriteRenderer sprite;

	bool loading;
	float alpha = 1.0f;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
		sprite.color = new Color(1, 1, 1, 1);
		StartCoroutine(FadeOutTimer());
	}

	void Update() {
		if (state == true && loading == false) {
			alpha += speed * Time.deltaTime;
			if (alpha > 1.0f) {
				alpha = 1.0f;
				SceneManager.LoadScene("LoadingScene");
			}
		}
		else if (state == false && loading == false) {
			alpha -= speed * Time.deltaTime;
			if (alpha < 0.0f) {
				alpha = 0;
			}
		}
		sprite.color = new Color(1, 1, 1, alpha);
	}

	public IEnumerator FadeOutTimer() {
		yield return new WaitForSeconds (2);
		state = true;
	}

}
