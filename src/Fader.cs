/*
 * Eases this sprite's alpha toward 1 while Fade(true) is in effect and toward 0 otherwise, at
 * speed per second, clamped to 0..1; it starts opaque, so it fades out by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
	public float speed;

	bool state;
	SpriteRenderer sprite;

	float alpha = 1.0f;

	// Use this for initialization
	void Start ()
	{
		sprite = GetComponent<SpriteRenderer> ();
		sprite.color = new Color (1, 1, 1, 1);
	}

	void Update ()
	{
		if (state == true) {
			alpha += speed * Time.deltaTime;
			if (alpha > 1.0f) {
				alpha = 1.0f;

			}
		} else {
			alpha -= speed * Time.deltaTime;
			if (alpha < 0.0f) {
				alpha = 0;
			}
		}
		sprite.color = new Color (1, 1, 1, alpha);
	}

	public void Fade (bool value)
	{
		state = value;

	}

}
