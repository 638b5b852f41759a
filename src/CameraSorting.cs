/*
 * Copies the chosen transparency sort mode onto the attached Camera when enabled and whenever the
 * value is edited in the Inspector, including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof (Camera))]
public class CameraSorting : MonoBehaviour {
	public TransparencySortMode transparencySortMode;
	protected Camera cameraTarget;

	void OnEnable(){
		if(cameraTarget == null){
			cameraTarget = GetComponent<Camera>();
		}
		cameraTarget.transparencySortMode = transparencySortMode;
	}

	void OnValidate(){
		if(cameraTarget == null){
			cameraTarget = GetComponent<Camera>();
		}
		cameraTarget.transparencySortMode = transparencySortMode;
	}
}
