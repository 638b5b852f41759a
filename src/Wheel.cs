using UnityEngine;

public class Wheel : MonoBehaviour {

 // Use this for initialization
 void Start () {
  
  float direct = transform.parent.gameObject.transform.rotation.eulerAngles.y;
  // Only a parent turned exactly 180 about y reverses the motor.
  if ( direct == 180 ) {
   JointMotor2D motor = GetComponent<HingeJoint2D> ().motor;
   motor.motorSpeed *= -1;
   GetComponent<HingeJoint2D> ().motor = motor;
  }
 
 }
 
 // Update is called once per frame
 void Update () {
 
 }
}
