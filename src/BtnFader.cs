/*
 * Dims the attached UI Image to half opacity on Fade(true) and restores full opacity on
 * Fade(false).
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnFader : MonoBehaviour {

 Image rend;

   void Start ()
    {
     rend = GetComponent<Image>();
    }
    
 public void Fade(bool value) {
  if ( value ){
   rend.color = new Color(1f, 1f, 1f, .5f);
  } else {
   rend.color = new Color(1f, 1f, 1f, 1f);  

  }
 }

}
