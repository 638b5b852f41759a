/*
 * Shows the player's score in the attached Text, read once at start from the Manager component.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class FinishScore : MonoBehaviour {
 
 public GameObject ManagerObj;

 // Use this for initialization
 void Start ()
 {

  Manager man = ManagerObj.GetComponent<Manager>();
  GetComponent<Text>().text = man.GetPlayerScore ().ToString ();
 
 }
  
}
