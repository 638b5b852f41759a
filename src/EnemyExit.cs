/*
 * Gives Damage messages sent to this object a receiver that ignores them.
 */
using UnityEngine;

public class EnemyExit : MonoBehaviour {

	public void Damage(float qty) {
	}

}
