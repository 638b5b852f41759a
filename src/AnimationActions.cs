/*
 * Fires named UnityEvent groups on demand. InvokeAnimationAction(name) scans the events array and
 * invokes every entry whose name matches exactly, so duplicate names all fire. An unknown name, or
 * a null or empty array, does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class AnimationAction
{
	[System.Serializable]
	public class ActionEvent : UnityEvent
	{
	}

	public string name;
	public ActionEvent actionEvent = new ActionEvent();
	
	public void InvokeAnimationAction()
	{
		actionEvent.Invoke();
	}
}

public class AnimationActions : MonoBehaviour
{
	public AnimationAction[] events;

	public void InvokeAnimationAction(string name)
	{
		if( events == null || events.Length == 0){
			return;
		}
		for(int i = 0; i < events.Length; i++){
			if(events[i] == null || events[i].actionEvent == null || events[i].name != name ){
				continue;
			}
			events[i].InvokeAnimationAction();
		}
	}
}
