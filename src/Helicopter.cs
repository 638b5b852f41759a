/*
 * Turns the helicopter body about y toward 180 degrees while the object named PlayerBomber is to
 * its left and toward 0 otherwise, looking the player up by name until it exists. rotYS is a turn
 * rate, added each frame, that builds toward the target at speed per second up to about ±2 and is
 * damped at half that rate, so the body eases round; rotY carries a +1000 offset that is removed
 * when the rotation is built.
 */
using UnityEngine;

public class Helicopter : MonoBehaviour {

    float rotY = 1000;
    float rotYD;
    float rotYS;
    float rotYSMax = 2;
    float speed = 5;

    Quaternion pRot;

	GameObject playerObject;

	string dir = "right";

    // Use this for initialization
    void Start () {


    }

    void Update () {

		if (playerObject) {
			if (playerObject.transform.position.x < transform.position.x) {
				dir = "left";
			} else {
				dir = "right";
			}
		} else {
			playerObject = GameObject.Find ("PlayerBomber");
		}

		if (dir == "left") {
            rotYD = 1000 + 180;
        }
        else {
            rotYD = 1000 + 0;
        }


        if (rotY < rotYD && rotYS < rotYSMax) {
            rotYS += speed * Time.deltaTime;
        }
        if (rotY > rotYD && rotYS > -rotYSMax) {
            rotYS -= speed * Time.deltaTime;
        }
        if (rotYS > 0) {
            rotYS -= (speed/2) * Time.deltaTime;
        }
        if (rotYS < 0) {
            rotYS += (speed/2) * Time.deltaTime;
        }
        rotY += rotYS;
        pRot = Quaternion.Euler(0, rotY - 1000, 0);
        transform.localRotation = pRot;
    }

}
