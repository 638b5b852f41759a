/*
 * Counts from 5 down to 0 in a UI Text, one step per second, then sends RewardCancelBtn to
 * managerObj; countdownObj must hold a Text component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Continue : MonoBehaviour {

	public GameObject countdownObj;
    public GameObject managerObj;

    Text countdownText;

    // Use this for initialization
    void Start () {
        countdownText = countdownObj.GetComponent<Text>();
        StartCoroutine(Countdown());
    }

    public IEnumerator Countdown() {
        countdownText.text = "5";
        yield return new WaitForSeconds(1);
        countdownText.text = "4";
        yield return new WaitForSeconds(1);
        countdownText.text = "3";
        yield return new WaitForSeconds(1);
        countdownText.text = "2";
        yield return new WaitForSeconds(1);
        countdownText.text = "1";
        yield return new WaitForSeconds(1);
        countdownText.text = "0";
        yield return new WaitForSeconds(1);
        // Sent six seconds after Start, since 0 is also shown for a full second.
        managerObj.SendMessage("RewardCancelBtn");
        yield break;
    }

}
