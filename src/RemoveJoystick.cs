using UnityEngine;

public class RemoveJoystick : MonoBehaviour
{
 // Use this for initialization
 void Start ()
 {
    // Control type B hides this object; any other type keeps it.
    if ( GameData.gD.controlType == "B" )
     this.gameObject.SetActive (false);
 }
 
 // Update is called once per frame
 void Update () {

 }

}
