/*
 * Holds a level's spawn points, which Manager copies into its own fields when a game starts.
 */
using UnityEngine;

public class LevelSpecific : MonoBehaviour {
	public GameObject[] spawnPosition;
	public GameObject jetSpawn;
	public GameObject spawnPlayer;
}
