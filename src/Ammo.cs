/*
 * Moves and ends one fired shot whose kind its flags pick: missiles turn at a fixed rate toward a
 * target or a set heading, flak arms near its target, and any shot ends on timeout or contact.
 * Launchers set it up right after Instantiate through SetVelocity, SetAngle and SetTarget.
 * DestroyAmmo is the single exit: it frees the exhaust, spawns the explosion and deals a bomb's
 * area damage.
 */
using UnityEngine;

public class Ammo : MonoBehaviour {

    float turnSpeed = 50;

    public bool canon;
    public bool rocket;
    public bool missile;

    public float speed;

    public bool bomb;
    public float bombRadius;

    public bool flak;
    public float flakRadius;

    public LayerMask bombMask;

    public string explodeType;
    public float damagePoints;

    public GameObject exhaustObj;
    ParticleSystem exhaustObjPs;

    /// <summary>
    /// Missile heading state in degrees: dirA is the wanted heading, plaA the current one, and
    /// plaAS this frame's signed turn rate.
    /// </summary>
    float dirA;
    float plaA;
    float plaAS;
    Quaternion pRot;

    GameObject targetObject;

    Rigidbody2D rB;
    float destroyTimer;

    bool flakTriggered;
    bool spent;

    // Use this for initialization
    void Start () {

        rB = gameObject.GetComponent<Rigidbody2D>();

        if (rocket || missile || canon) {
            exhaustObjPs = exhaustObj.GetComponent<ParticleSystem>();
        }

        plaA = transform.rotation.eulerAngles.z;

        destroyTimer = Time.time + 15;
        // Lifetimes are 15 s by default, 25 s for missiles and 3 s for flak; flak is checked last,
        // so it wins if both flags are set.
        if (missile) {
            destroyTimer = Time.time + 25;
        }
        if (flak) {
            destroyTimer = Time.time + 3;
        }

    }

    // Update is called once per frame
    void Update () {

        if (missile == true) {
            // Target
            if (targetObject) {
                float xd = transform.position.x - targetObject.transform.position.x;
                float yd = transform.position.y - targetObject.transform.position.y;
                // Atan2 of self minus target points away from the target, and adding 180 turns it
                // toward the target in the 0..360 range; a target straight to the right gives 180
                // + 180 = 360.
                dirA = (float)(System.Math.Atan2(yd, xd) * 180 / System.Math.PI) + 180;
            }
                
            // Movement
            float angDif = dirA - plaA;
            plaAS = 0;
            // Within 3 degrees the turn stops; otherwise the sign picks the shorter way round, and
            // differences past ±180 turn the other way, so dirA 10 with plaA 350 gives -340 and a
            // positive turn through 360.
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
            // Only missiles are moved here, along their nose; other kinds keep the Rigidbody2D
            // velocity given by SetVelocity.
            transform.Translate(speed * Time.deltaTime, 0, 0);
        }

        else if (flak == true) {
            // Target
            if (targetObject) {
                // The first approach inside flakRadius arms the burst with a random delay of 0 to
                // 0.9 s; once armed, closing to a third of the radius bursts at once.
                if (!flakTriggered) {
                    if (Vector3.Distance(transform.position, targetObject.transform.position) < flakRadius) {
                        flakTriggered = true;
                        destroyTimer = Time.time + (Random.Range(0, 10) / 10f); // Small time delay before exploding
                    }
                }
                else {
                    if (Vector3.Distance(transform.position, targetObject.transform.position) < (flakRadius / 3f)) {
                        DestroyAmmo(true);
                    }
                }
            }
        }

        // Time Destroy
        if (Time.time > destroyTimer) {
            // Canon shells expire without an explosion; every other kind explodes on timeout.
            if (canon) {
                DestroyAmmo(false);
            }
            else {
                DestroyAmmo(true);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.name != "Platform") { // Stops collision with parent Aircraft
            // A bomb's area damage is dealt once, inside DestroyAmmo.
            if (!bomb) {
                if (other.name != "Landscape") {
                    other.SendMessage("Damage", damagePoints);
                }
            }
            DestroyAmmo(true);
        }
    }

    public void DestroyAmmo(bool doExplode) {

        // A shot that meets several colliders in one frame is destroyed, and explodes, once.
        if (spent) {
            return;
        }
        spent = true;

        if (rocket || missile || canon) {
            exhaustObjPs.Stop();
            exhaustObj.transform.parent = null;
            Destroy(exhaustObj.gameObject, 5);
        }

        Vector3 expPos = transform.position + new Vector3(0, 0, -0.1f);
        if (doExplode) {
            Instantiate(Resources.Load(explodeType), expPos, Quaternion.identity);
            if (bomb) {
                Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, bombRadius, bombMask);
                for (var i = 0; i < cols.Length; i++) {
                    float bombDist = Vector2.Distance(transform.position, cols[i].transform.position);
                    // Damage falls off linearly: at half the radius a target takes half of
                    // damagePoints, and a circle that only reaches into the radius takes none.
                    cols[i].gameObject.SendMessage("Damage", System.Math.Max(0, damagePoints * ((bombRadius - bombDist) / bombRadius)));
                }
            }
        }

        Destroy(gameObject);
    }

    public void SetVelocity(float value) {
        // Fetched here as well because a SendMessage sent right after Instantiate arrives before
        // Start has run.
        rB = gameObject.GetComponent<Rigidbody2D>();
        rB.velocity = transform.right * value;
    }

    /// <summary>
    /// Empty so that Damage messages sent to a shot find a receiver.
    /// </summary>
    public void Damage(float qty) {
    }

    public void SetTarget(GameObject g) {
        targetObject = g;
    }

    public void SetAngle(float a) {
        dirA = a;
    }

}
