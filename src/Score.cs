/*
 * A score popup that adds its value to the Manager's score at start and cuts its name to eight
 * characters. It then rises and fades over five seconds before destroying itself.
 */
using GameAnalyticsSDK;
using UnityEngine;

using SVGImporter;

public class Score : MonoBehaviour {

 private GameObject managerObj;
 SVGRenderer rend;
 public float score;
 private float alpha = 1f;

 // Use this for initialization
 void Start () {

  managerObj = GameObject.Find ("Manager");
  managerObj.SendMessage("AddScore", score);
  
  name = name.Substring (0, 8);

  rend = GetComponent<SVGRenderer>();

 }
 
 // Update is called once per frame
 void Update () {
 
  transform.Translate (Vector2.up * (Time.deltaTime/5));
  rend.color = new Color(1f, 1f, 1f, alpha);
  alpha = alpha - Time.deltaTime/5;

  if ( alpha < 0f ) {
   Destroy(gameObject);
  }
 
 }
}
