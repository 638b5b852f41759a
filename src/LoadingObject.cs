using UnityEngine;

/// <summary>
/// Empty Start; the component does nothing at runtime.
/// </summary>
public class LoadingObject : MonoBehaviour {

	void Start () {
		
	}
	
}
