/*
 * Once a second, without end, polls GameData.gD.LoadedInterstitualB and writes whether it reports
 * loaded into the attached Text, from a coroutine started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class RewardLoaded : MonoBehaviour {

 // Use this for initialization
 void Start () {

  StartCoroutine(CheckVideoStatus());
  
 }
 
 public IEnumerator CheckVideoStatus() {
 
  bool loop = true;
  
  while ( loop == true ){
  
   yield return new WaitForSeconds(1);

   bool isLoaded = GameData.gD.LoadedInterstitualB();
   if ( isLoaded == true ) {
    GetComponent<Text>().text = "reward loaded = true";
   } else {
    GetComponent<Text>().text = "reward loaded = false";
   }
  }
 }

}
