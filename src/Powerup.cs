using GameAnalyticsSDK;
using UnityEngine;

public class Powerup : MonoBehaviour {

 // Use this for initialization
 void Start () {

  // Keeps eight characters so Player can match the exact name.
  name = name.Substring (0, 8);

 }
 
 // Update is called once per frame
 void Update () {

  transform.Translate (Vector2.up * Time.deltaTime);

  if ( transform.position.y > 180 ) {
   Destroy(gameObject);
  }
 
 }
 
}
