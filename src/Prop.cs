using GameAnalyticsSDK;
using UnityEngine;

public class Prop : MonoBehaviour {

 // Use this for initialization
 void Start () {

 }
 
 // Update is called once per frame
 void Update () {

  // Spins about local x at 2000 degrees per second.
  transform.Rotate(Vector3.right * 2000 * Time.deltaTime);

 }

}
