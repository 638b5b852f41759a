using UnityEngine;

/// <summary>
/// Background cloud drifting sideways and bouncing between -limit and limit on X.
/// </summary>
public class Cloud : MonoBehaviour {

    float limit = 200;

    SpriteRenderer rend;

    float speed;

	// Use this for initialization
	void Start () {
        // Gives -1.5 to 1.4; near-zero values become 0.2 so every cloud visibly moves.
        speed = Random.Range(-15, 15) / 10f;
        if (speed < 0.1f && speed > -0.1f) {
            speed = 0.2f;
        }

        rend = GetComponent<SpriteRenderer>();
        // Integer Range excludes the max, so opacity is 0.5..0.9 and scale 2.0..3.9.
        float op = Random.Range (5, 10);
        op = op / 10;
        rend.color = new Color(1, 1, 1, op);

        float size = Random.Range (20, 40);
        size = size / 10;
        transform.localScale = new Vector3 (size, size, 1);

	}

	void Update () {
        // Past a limit the cloud always heads back in, so it cannot flip again while still past it.
        if (transform.position.x < -limit) {
            speed = Mathf.Abs(speed);
        }
        if (transform.position.x > limit) {
            speed = -Mathf.Abs(speed);
        }

        transform.Translate(new Vector3(speed, 0, 0) * Time.deltaTime);
	}

    public void SetLimit(float dist) {
        limit = dist;
    }

}
