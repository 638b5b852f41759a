/*
 * Holds a float-argument UnityEvent exposed as onUpdate, and keeps listeners saved under the old
 * field name onUpdate.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class Instanced : MonoBehaviour {
	[System.Serializable]
	public class TriggerEvent : UnityEvent<float>{}
	
	[FormerlySerializedAs("onUpdate")]
	[SerializeField]
	protected TriggerEvent m_onUpdate = new TriggerEvent();
	public TriggerEvent onUpdate
	{
		get { return m_onUpdate; }
		set { m_onUpdate = value; }
	}
}
