using UnityEngine;

/// <summary>
/// Removes an explosion object 5 seconds after it spawns.
/// </summary>
public class Explosion : MonoBehaviour
{
    float destroyTimer;

    // Use this for initialization
    void Start()
    {
        destroyTimer = Time.time + 5;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > destroyTimer)
        {
            Destroy(gameObject);
        }
    }

}
