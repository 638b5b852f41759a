/*
 * Follows the object named PlayerBomber, searching for it each frame until it is found, and eases
 * the camera toward a point 3 units below it and the orthographic size toward 13 plus the player's
 * speed. Both easing rates restart at 0 whenever SetPlayer finds the player and grow by 2 per
 * second to about 10, so the camera settles gently.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraScript : MonoBehaviour {

	private GameObject playerObject;
	private Player playerScript;

    float moveSpeed;
    float moveSpeedMax = 10;

    float zoomSpeed;
    float zoomSpeedMax = 10;

    // Use this for initialization
    void Start () {

    }
    
	public void SetPlayer() {
		playerObject = GameObject.Find("PlayerBomber");
		if (playerObject) {
			playerScript = playerObject.GetComponent<Player> ();
			moveSpeed = 0;
			zoomSpeed = 0;
		}
	}

	void Update () {
		if (playerObject) {
			
	        if (moveSpeed < moveSpeedMax) {
	            moveSpeed += 2 * Time.deltaTime;
	        }
	        Vector3 playPos = new Vector3(playerObject.transform.position.x, playerObject.transform.position.y - 3, transform.position.z);
	        transform.position = Vector3.Lerp(transform.position, playPos, Time.deltaTime * moveSpeed);

	        if (zoomSpeed < zoomSpeedMax) {
	            zoomSpeed += 2 * Time.deltaTime;
	        }
			float plaZoom = (1.0f * playerScript.speed) + 13;
	        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, plaZoom, Time.deltaTime * zoomSpeed);

		} else {
			SetPlayer ();
		}
    }
}
