/*
 * Runs one enemy whose behaviour its flags combine: helicopters drift toward the player, planes
 * fly straight, AI planes steer toward the player and turn away within 15 units, and turrets aim
 * at it. Firing waits 8 s, then each time fireTime passes it starts a MultiFire burst if the way
 * to the player is clear, and SendMessage sets up each spawned shot. Damage lowers hitPoints, and
 * Explode spawns effects, any powerup and the score once. Every exit sends RemoveEnemy to the
 * manager, so SetManager must be called first, and SetPlayerType picks the drop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour {

	// Enemy Types
	public bool fireEnable;
	public bool fireTurret;
	/// <summary>
	/// Shot heading offset from the body's z rotation, used by kinds that are neither turret nor
	/// helicopter.
	/// </summary>
	public float fireTurretAngle;
	public bool fireLineOfSight;
	public float fireROF;
	public float fireRange;
	public string fireAmmo;
	public int fireClip;
	/// <summary>
	/// Initial shot speed passed to SetVelocity; 0 leaves the shot without one.
	/// </summary>
	public float fireSpeed;

	public bool helicopter;

	public bool missileLauncher;

	public bool plane;
    public bool aiPlane;

	public bool flakLauncher;

	// Common
	public float speed;
	public string score;

	float limit = 260;

	// Helicopter
	Vector2 dirR;
	/// <summary>
	/// dirR is the unit direction to the player and dirS the smoothed heading a helicopter moves
	/// along.
	/// </summary>
	Vector2 dirS;

	float fireTime;

	public LayerMask fireMask;
	GameObject fireTarget;
	GameObject fireTurretObj;

    bool demo;
    bool exploded;
    // Hit and Ammo
    public float hitPoints = 100;

    public string explodeType;
    /// <summary>
    /// Name of the Resources prefab dropped on death, or empty for none; only SetPlayerType sets
    /// it.
    /// </summary>
    string powerupSpawn;

    public GameObject exhaustObj;
    ParticleSystem exhaustObjPs;

	GameObject playerObject;

    float dirA;
    float plaA;
    float plaAS;
    Quaternion pRot;
    float turnSpeed = 50;

    float speedOrig;
    float speedMin;
    float speedMax;

    float rads;

	AudioSource[] aSources;
	AudioSource fire;

	GameObject managerObj;

	// Use this for initialization
	void Start () {

		// Absolute time of the next firing check; the first comes 8 s after spawn.
		fireTime = Time.time + 8.0f;

		if (fireTurret) {
			foreach (Transform child in transform) {
				if (child.name == "AntiAirTurret") {
					fireTurretObj = child.gameObject;
				}
			}
		}

		if (helicopter || flakLauncher) {
			playerObject = GameObject.Find("PlayerBomber");
		}

        rads = Mathf.Deg2Rad;
        speedOrig = speed;
        // Speed band for the AI plane's climb and dive changes, so a speed of 10 gives 9 to 15.
        speedMin = speed - (speed * 0.1f);
        speedMax = speed + (speed * 0.5f);

        if (exhaustObj) {
            exhaustObjPs = exhaustObj.GetComponent<ParticleSystem>();
        }

		aSources = GetComponents<AudioSource> ();
		// The first AudioSource on the object is the fire sound, so at least one is expected.
		fire = aSources [0];
	}
	
	// Update is called once per frame
	void Update () {

        // Firing Control
        if (fireEnable) {

			// Turret Rotate
			if (fireTurret) {
				
				if (!fireTarget) {
					fireTarget = GameObject.Find ("PlayerBomber");
				} else {
                    // Turret Rotation to Target
                    Vector2 direction = (Vector2)fireTarget.transform.position - (Vector2)fireTurretObj.transform.position;
                    float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                    fireTurretObj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
				}
			}

			// Fire
            if (Time.time > fireTime) {
				if (fireTarget == null) {
					fireTarget = GameObject.Find ("PlayerBomber");
				}

				if (fireTarget != null) {

					Vector3 fireDir;
					if (helicopter) {
						if (playerObject) {
							if (playerObject.transform.position.x < transform.position.x) {
								fireDir = -transform.right;
							} else {
								fireDir = transform.right;
							}
						} else {
							fireDir = transform.right;
						}
					} else if (aiPlane) {
						// Rotates Vector3.right by the z angle to get the plane's nose direction,
						// and draws it next to +x as editor debug lines.
						float ang = transform.eulerAngles.z * Mathf.Deg2Rad;
						float sin = Mathf.Sin(ang);
						float cos = Mathf.Cos(ang);
						Vector3 forward = new Vector3((Vector3.right.x * cos) - (Vector3.right.y * sin), (Vector3.right.x * sin) + (Vector3.right.y * cos), 0);

						Vector3 start = transform.position;
						Debug.DrawLine(start, start + Vector3.right, Color.red);
						Debug.DrawLine(start, start + forward, Color.green);

						fireDir = forward;

					} else {
						fireDir = fireTarget.transform.position - transform.position;
						fireDir = Vector3.Normalize (fireDir);
					}

                    if (!demo) {
                        // Fires only when the first collider hit within fireRange on fireMask is
                        // PlayerBomber.
                        RaycastHit2D fireHit = Physics2D.Raycast(transform.position, fireDir, fireRange, fireMask);
                        if (fireHit.collider != null) {
                            if (fireHit.collider.name == "PlayerBomber") {
                                StartCoroutine(MultiFire(fireClip, 0.075f));
                                fireTime += fireROF;
                            }
                        } else {
                            // If the ray hits nothing, the check repeats 0.05 s later; if it hits
                            // something else, fireTime stays put and the check repeats next frame.
                            fireTime += 0.05f;
                        }
                    }
                    else {
                            
                        // Demo enemies fire on schedule without the line-of-sight check.
                        StartCoroutine(MultiFire(fireClip, 0.075f));
                        fireTime += fireROF;

                    }
				}
			}
		}

		// Helicopter
		if (helicopter) {
			
			if (playerObject) {
				dirR = playerObject.transform.position - transform.position;
				dirR.Normalize();
			} else {
				playerObject = GameObject.Find("PlayerBomber");
			}

			// Each frame adds a small step toward the player and renormalizes, so the heading
			// turns gradually: dirS (1,0) with dirR (0,1) becomes (1,0.05) normalized.
			dirS += dirR * 0.05f;
			dirS.Normalize();

            if (demo) {
                dirS = new Vector3(1, 0, 0);
            }

			transform.Translate(dirS * speed * Time.deltaTime);
		}

		if (missileLauncher) {
			if (!playerObject) {
				playerObject = GameObject.Find("PlayerBomber");
			}
		}

		// Plane
		if (plane) {
			transform.Translate(speed * Time.deltaTime, 0, 0);
		}

        // AI Plane
        if (aiPlane) {

            // Target
            if (playerObject) {
                float xd = transform.position.x - playerObject.transform.position.x;
                float yd = transform.position.y - playerObject.transform.position.y;
                // Same heading math as the missile in Ammo: the direction away from the player
                // plus 180 points at the player.
                dirA = (float)(System.Math.Atan2(yd, xd) * 180 / System.Math.PI) + 180;

                // Inside 15 units the wanted heading flips so the plane flies away, wrapped back
                // below 360.
                if (Vector3.Distance (playerObject.transform.position, transform.position) < 15) {
                    dirA += 180;
                    if (dirA > 360) { dirA -= 360; }
                }

            }
            else {
                playerObject = GameObject.Find ("PlayerBomber");
            }

            // Movement
            float angDif = dirA - plaA;
            plaAS = 0;
            if (angDif > -3 && angDif < 3) {
                dirA = plaA;
            }
            else if (angDif < 0 && angDif > -180) {
                plaAS = -turnSpeed;
            }
            else if (angDif > 0 && angDif < 180) {
                plaAS = turnSpeed;
            }
            else if (angDif <= -180) {
                plaAS = turnSpeed;
            }
            else if (angDif >= 180) {
                plaAS = -turnSpeed;
            }
            plaA += plaAS * Time.deltaTime;
            if (plaA < 0) { plaA += 360; }
            if (plaA > 360) { plaA -= 360; }
            pRot = Quaternion.Euler(0, 0, plaA);
            transform.rotation = pRot;

            // Settings
            float val = Mathf.Sin (transform.rotation.eulerAngles.z * rads);
            if (speed < speedMax && speed > speedMin) {
                speed -= val * 2.0f * Time.deltaTime;
            }
            if (speed < speedOrig) {
                speed += 0.1f * Time.deltaTime;
            }
            if (speed > speedOrig) {
                speed -= 0.1f * Time.deltaTime;
            }

            transform.Translate(speed * Time.deltaTime, 0, 0);

        }

        // Destroy
        if (transform.position.x < -limit || transform.position.x > limit) {
			DestroyEnemy ();
		}

	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.name == "Landscape") {
			Explode();
		}
		// Reaching an EnemyExit removes the enemy without effects but still notifies the manager.
		if (other.name == "EnemyExit") {
			managerObj.SendMessage ("RemoveEnemy");
            Destroy(this.gameObject);
		}
	}

	public void Damage(float qty) {
        hitPoints -= qty;
        if (hitPoints <= 0) {
            Explode();
        }
    }

    void Explode() {
        // Hits and crashes in the same frame as the killing one do not explode it again.
        if (exploded) {
            return;
        }
        exploded = true;
        Vector3 expPos = transform.position + new Vector3(0, 0, -0.1f);
        // Demo enemies drop no powerup and spawn no score.
        if (powerupSpawn != string.Empty) {
            if (!demo) {
                Instantiate(Resources.Load(powerupSpawn), expPos, Quaternion.identity);
            }
        }

        Instantiate(Resources.Load(explodeType), expPos, Quaternion.identity);
        Instantiate(Resources.Load("ExplosionA"), expPos, Quaternion.identity);
        if (!demo) {
            Instantiate(Resources.Load(score), expPos, Quaternion.identity);
        }
        
        DestroyEnemy();
    }

    void DestroyEnemy() {
        if (exhaustObj) {
            exhaustObjPs.Stop();
            exhaustObj.transform.parent = null;
            Destroy(exhaustObj.gameObject, 5);
        }
        managerObj.SendMessage("RemoveEnemy");
        Destroy(this.gameObject);
    }

	/// <summary>
	/// The counter is checked before each shot, so qty 3 fires at 0, 0.075 and 0.15 s and the loop
	/// ends after the third wait.
	/// </summary>
	public IEnumerator MultiFire(int qty, float time) {
	    bool fireQty = true;
	    int fireQtyCount = 0;

	    while (fireQty) {
			
	        fireQtyCount++;
	        if (fireQtyCount == qty) {
	            fireQty = false;
	        }

	        // A missing target skips the shot, but the burst count still advances.
	        if (fireTarget != null) {

				fire.Play ();

	            float firePlaneAngle;
				if (fireTurret) {

					Vector3 vec = fireTarget.transform.position - transform.position;
					// Vector3.Angle is unsigned, giving 0 to 180 degrees from +x.
					firePlaneAngle = Vector3.Angle(vec, Vector2.right);

				} else if (helicopter) {

					if (playerObject) {
						if (playerObject.transform.position.x < transform.position.x) {
							firePlaneAngle = transform.rotation.eulerAngles.z + 180;
						} else {
							firePlaneAngle = transform.rotation.eulerAngles.z;
						}
					} else {
						firePlaneAngle = transform.rotation.eulerAngles.z;
					}

				} else {
	                // A body flipped 180 degrees about y mirrors the offset to the other side.
	                if (transform.rotation.eulerAngles.y == 180) {
	                    firePlaneAngle = transform.rotation.eulerAngles.z + 180 - fireTurretAngle;
	                } else {
	                    firePlaneAngle = fireTurretAngle + transform.rotation.eulerAngles.z;
	                }
				}

				// Ammo Hitbox Random Angle
				Quaternion spawnAngle = Quaternion.Euler (0, 0, firePlaneAngle + (Random.Range(-20, 20) / 10));

				GameObject ammoCur = (GameObject)Instantiate(Resources.Load(fireAmmo), transform.position + new Vector3(0, 0, 0), spawnAngle);
				if (fireSpeed > 0) {
					ammoCur.SendMessage ("SetVelocity", fireSpeed);
				}

				// Missiles and flak also get a heading and, if the player is known, the player as
				// their target.
				if (missileLauncher || flakLauncher) {
					ammoCur.SendMessage ("SetAngle", firePlaneAngle);
					if (playerObject) {
						ammoCur.SendMessage ("SetTarget", playerObject);
					}
				}
	        }

	        yield return new WaitForSeconds(time);
	    }
	}

	public void SetLimit(float dist) {
		limit = dist;
    }

    public void SetDemo(bool state) {
        demo = state;
    }

	public void SetManager(GameObject g) {
		managerObj = g;
	}

    /// <summary>
    /// Maps the plane name to tier 1 to 4, or 0 for any other name, then rolls 0..99: 0-9 PowerupC,
    /// 10-19 PowerupB, 20-39 PowerupR from tier 2, 40-59 PowerupM from tier 3, 60-69 PowerupH,
    /// 70-71 PowerupL, 80-84 PowerupN at tier 4, and no drop otherwise. A roll of 25 with PlaneA
    /// gives no drop.
    /// </summary>
    public void SetPlayerType(string value) {
        int planeTier = 0;
        if (value == "PlaneA") { planeTier = 1; }
        if (value == "PlaneB") { planeTier = 2; }
        if (value == "PlaneC") { planeTier = 3; }
        if (value == "PlaneD") { planeTier = 4; }

        int rand = Random.Range(0, 100);
        if (rand >= 0 && rand < 10) { powerupSpawn = "PowerupC"; }
        else if (rand >= 10 && rand < 20) { powerupSpawn = "PowerupB"; }
        else if (rand >= 20 && rand < 40 && planeTier > 1) { powerupSpawn = "PowerupR"; }
        else if (rand >= 40 && rand < 60 && planeTier > 2) { powerupSpawn = "PowerupM"; }
        else if (rand >= 60 && rand < 70) { powerupSpawn = "PowerupH"; }
        else if (rand >= 70 && rand < 72) { powerupSpawn = "PowerupL"; }
        else if (rand >= 80 && rand < 85 && planeTier > 3) { powerupSpawn = "PowerupN"; }
        else {
            powerupSpawn = string.Empty;
        }
    }

}
