/*
 * Rolls this object about its x axis to match its parent's facing, easing toward 180 degrees while
 * the parent's z rotation is between 90 and 270 and toward 0 otherwise; the values carry a +1000
 * offset that is removed when the rotation is built.
 */
using UnityEngine;

public class Bomber : MonoBehaviour {

    float rotZD;
    float rotZ = 1000;
    float rotSpeed = 8;

    Quaternion pRot;

    // Use this for initialization
    void Start () {
        SetDirection(transform.parent.gameObject.transform.rotation.eulerAngles.z);
    }

    void Update () {
        float dir = transform.parent.gameObject.transform.rotation.eulerAngles.z;

        if (dir > 90 && dir < 270) {
            rotZD = 1000 + 180;
        }
        else {
            rotZD = 1000 + 0;
        }

        rotZ = Mathf.Lerp(rotZ, rotZD, Time.deltaTime * 1);
        pRot = Quaternion.Euler(rotZ - 1000, 0, 0);
        transform.localRotation = pRot;
    }

    public void SetDirection(float dir) {
        if (dir == 180) { rotZ = 1000 + 180; }
        if (dir == 0) { rotZ = 1000 + 0; }
    }

}
