using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
 private Image bar;
 
     // Use this for initialization
 void Start ()
    {
       bar = gameObject.GetComponent<Image> ();
       
    }
 
 // Update is called once per frame
 void Update () {
 

 }
 
 /// <summary>
 /// Fill fraction: 0 is empty, 1 is full. Player sends hitPoints/hitPointsMax.
 /// </summary>
 public void UpdateBar(float amt)
 {
  bar.fillAmount = amt;
 }
}
