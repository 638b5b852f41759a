using UnityEngine;

/// <summary>
/// Spins the tail rotor at 2000 degrees per second about Z.
/// </summary>
public class HelicopterTailRotor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.forward * 2000 * Time.deltaTime);
    }
}
