/*
 * Flies the player craft. Each frame it picks a target heading from stick axes (control type "A")
 * or from a click or touch point, and overrides it near the side edges and above the ceiling. It
 * then turns the current heading toward that target at a fixed rate and moves forward. Speed
 * drifts with climbing or diving and is pulled back toward its start value. Hits and pickups
 * arrive through triggers and Damage, and SendMessage updates the health bar and Manager.
 */
using GameAnalyticsSDK;
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player : MonoBehaviour {

 public float hitPoints;
 public string explodeType;
 public float speed;
 private float speedOrig;
 private float speedMin;
 private float speedMax;
 private float hitPointsMax;
 private GameObject healthBar;
 private GameObject manager;
 private float dirA = 180;
 private float dirS;
 private float rads;
 private float plaA = 180;
 private float plaAS;
 private float ceiling = 123;
 private Vector3 pos;
 private Vector3 to;
 private float turnSpeed = 100;
 private Quaternion pRot;
 public GameObject[] exhaustObj;
 private ParticleSystem[] exhaustObjPs;
 public GameObject[] damageObj;
 private ParticleSystem[] damageObjPs;
 private float screenScale;
 private string controlType = "A";
 private float dT;
 private bool exploded;
 
 // Use this for initialization
 void Start () {

  controlType = GameData.gD.controlType;
  
  // Screen width over 1920, which scales the 210 and 630 pixel touch bounds; a 960-wide screen
  // gives 0.5, so 210 becomes 105.
  screenScale = Screen.width / 1920f;
  hitPointsMax = hitPoints;
  healthBar = GameObject.Find ("HealthBar");
  healthBar.SendMessage("UpdateBar", 1);
  manager = GameObject.Find("Manager");
  rads = Mathf.Deg2Rad;
  speedOrig = speed;
  speedMin = speed * 0.9f;
  speedMax = speed * 2.0f;
  exhaustObjPs = new ParticleSystem[exhaustObj.Length];
  for ( int i = 0; i < exhaustObj.Length; i++ ){
    exhaustObjPs[i] = exhaustObj[i].GetComponent<ParticleSystem>();
  }
  damageObjPs = new ParticleSystem[damageObj.Length];
  for ( int i = 0; i < damageObj.Length; i++ ){
    damageObjPs[i] = damageObj[i].GetComponent<ParticleSystem>();
  }

  dT = Time.time;
  
 }
 
 // Update is called once per frame
 void Update () {

  dT = Time.deltaTime;

  if ( controlType == "A" ){

   if ( new Vector2(-CrossPlatformInputManager.GetAxis("Vertical"),-CrossPlatformInputManager.GetAxis("Horizontal")).magnitude > 0.1f ){
    // For example, a stick pushed straight up (Vertical 1, Horizontal 0) gives atan2(-1, 0) = -90
    // degrees, plus 180 = 90, a heading pointing up.
    double angle = Math.Atan2(-CrossPlatformInputManager.GetAxis("Vertical"),-CrossPlatformInputManager.GetAxis("Horizontal")) * (180/Math.PI) + 180;
    dirA = (float)angle;
   } else {
    dirA = plaA;
   }
   
  } else {
   
   // Presses beyond 210 scaled pixels steer, except inside the box below 210 high and under 630
   // wide, where the target is left as it was.
   if ( Input.GetMouseButton(0) && Input.mousePosition.x > ( screenScale * 210 ) ){
   
     if (  Input.mousePosition.x < ( screenScale * 630 ) && ( Input.mousePosition.y < screenScale * 210 ) ){
   
     } else {
     
      pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,196));
   
      float xC = transform.position.x - pos.x;
      float yC = transform.position.y - pos.y;
      // The vector from the press to the craft, turned by 180 degrees, gives the heading from the
      // craft toward the press.
      double angle = Math.Atan2(yC,xC) * (180/Math.PI) + 180;
     
      dirA = (float)angle;
   
     }
   } else if ( Input.touchCount > 0 ){
   
    if ( Input.GetTouch(0).position.x > ( screenScale * 210 ) ){
     if (  Input.GetTouch(0).position.x < ( screenScale * 630 ) && ( Input.GetTouch(0).position.y < screenScale * 210 ) ){
   
     } else {
     
      pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,196));
   
      float xC = transform.position.x-pos.x;
      float yC = transform.position.y-pos.y;
      double angle = Math.Atan2(yC,xC) * (180/Math.PI) + 180;
     
      dirA = (float)angle;
   
     }
    }
   
   }
  }
  
  // Edge rules override input: past x = ±165 the target points back inward, slanting down above
  // the ceiling and slightly up below it, and above the ceiling alone it points straight down.
  if ( transform.position.x < -165f ){
   if ( transform.position.y > ceiling ){
    dirA = 315;
   } else {
    dirA = 25;
   }
  } else if ( transform.position.x > 165f ){
   if ( transform.position.y > ceiling ){
    dirA = 225;
   } else {
    dirA = 155;
   }
  } else if ( transform.position.y > ceiling ){
    dirA = 270;
  }  
     
  // Within 3 degrees the turn stops; otherwise the signs choose the shorter way round. For
  // example, target 10 and heading 350 give -340, which is at most -180, so the heading increases
  // through 360.
  float angDif = dirA - plaA;
  plaAS = 0;
  if ( angDif > -3f && angDif < 3f ){
   dirA = plaA;
  } else {
   if ( angDif < 0 && angDif > -180 ) { plaAS = -turnSpeed; }
   if ( angDif > 0 && angDif < 180 ) { plaAS = turnSpeed; }
   if ( angDif <= -180 ) { plaAS = turnSpeed; }
   if ( angDif >= 180 ) { plaAS = -turnSpeed; }
  }
  
  plaA = plaA + plaAS * dT;
  
  if ( plaA < 0 ){
   plaA = plaA + 360;
  } 
  
  if ( plaA > 360 ){
   plaA = plaA - 360;
  }
     
  pRot = Quaternion.Euler(0,0,plaA);
     
  transform.rotation = pRot;

  transform.Translate(speed * dT, 0, 0);

  dirS = Mathf.Sin(transform.rotation.eulerAngles.z * rads);

  // Only while speed lies between 90% and 200% of its start value, climbing slows it and diving
  // speeds it up, by twice the sine per second.
  if ( speed < speedMax && speed > speedMin ) { speed = speed - (dirS * 2) * dT; }
  if ( speed < speedOrig ) { speed = speed + .1f * dT; }
  if ( speed > speedOrig ) { speed = speed - .1f * dT; }

  // Smoke runs below 250 hit points and stops above 250; the first system's state stands for the
  // whole set.
  if ( hitPoints < 250 && !damageObjPs[0].isPlaying ){
    for ( int i = 0; i < damageObj.Length; i++ ){
      damageObjPs[i].Play();
    }
  }
  if ( hitPoints > 250 && damageObjPs[0].isPlaying ){
    for ( int i = 0; i < damageObj.Length; i++ ){
      damageObjPs[i].Stop();
    }
  }

 }

 float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
{
    float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
    return Vector2.Angle(vec1, vec2) * sign;
}

void OnTriggerEnter2D(Collider2D other) {

  if (other.name == "Landscape") {
   
   Explode();
   
  } else if (other.name == "PowerupH") {
   
   hitPoints = hitPointsMax;
   healthBar.SendMessage("UpdateBar",hitPoints / hitPointsMax); 
   
   Destroy(other.gameObject);
   
  } else if (other.name == "PowerupL") {
   
   manager.SendMessage("AddLife", 1);
   
   Destroy(other.gameObject);
   
  } else if (other.name == "PowerupR") {
   
   manager.SendMessage("AddRocket", 1);
   
   Destroy(other.gameObject);
   
  } else if (other.name == "PowerupM") {
  
   manager.SendMessage("AddMissile", 1);
   
   Destroy(other.gameObject);
   
  } else if (other.name == "PowerupN") {
  
   manager.SendMessage("AddNuke", 1);
   
   Destroy(other.gameObject);
   
  } else if (other.name == "PowerupC") {
  
   manager.SendMessage("AddCanon", 1);
   
   Destroy(other.gameObject);
   
  } else if (other.name == "PowerupB") {
  
   manager.SendMessage("AddBomb", 1);
   
   Destroy(other.gameObject);
   
  } else if (other.name.Substring(0,6) != "Weapon") {

   other.SendMessage("Damage", 1000);
   
   Explode();
   
  }

}

 /// <summary>
 /// The bar gets the remaining fraction, so 300 of 1000 shows 0.3; at zero or below, Explode
 /// empties it instead.
 /// </summary>
 public void Damage(float qty) {
  hitPoints = hitPoints - qty;
  
  
  
  if ( hitPoints <= 0 ) {
   Explode();
  } else {
   healthBar.SendMessage("UpdateBar", hitPoints/hitPointsMax);
  }

 }

 public float GetSpeed() {
  return speed;
 }

 public void SetType(string val) {
  controlType = val;
 }

 void Explode() {

  // Hits and crashes in the same frame as the killing one do not explode it again.
  if ( exploded ) {
   return;
  }
  exploded = true;

  Vector3 exPos = transform.position + new Vector3(0f, 0f, -0.1f);

  healthBar.SendMessage("UpdateBar", 0f);
  
  Instantiate (Resources.Load(explodeType), exPos, Quaternion.identity);
  Instantiate (Resources.Load("ExplosionA"), exPos, Quaternion.identity);
  
  manager.SendMessage("PlayerDeath", gameObject.transform.position);
  
  // Exhaust emitters are detached so they survive the craft's destruction, then removed after 5
  // seconds.
  for ( int i=0; i < exhaustObj.Length; i++ ) {
    exhaustObjPs[i].Stop();
    
    exhaustObj[i].transform.parent = null;
  
    Destroy(exhaustObj[i].gameObject, 5f);
  }
  Destroy(gameObject);
  
 }

}
