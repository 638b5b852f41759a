/*
 * Detaches this flash from its parent so it stays where it was spawned, and destroys it about 0.1
 * s later.
 */
using UnityEngine;

public class CanonFlash : MonoBehaviour {
    
    float killTimer;

    // Use this for initialization
    void Start () {
        transform.parent = null;
        killTimer = Time.time + 0.1f;
    }

    void Update () {
        if (Time.time > killTimer) {
            Destroy(gameObject);
        }
    }

}
