using UnityEngine;

/// <summary>
/// Spins the main rotor at 1000 degrees per second about Y.
/// </summary>
public class HelicopterRotor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {
        transform.Rotate(Vector3.up * 1000 * Time.deltaTime);
    }
}
