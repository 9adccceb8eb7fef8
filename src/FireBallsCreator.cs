/*
 * Spawns copies of the FireBall prefab at this object's position, at random intervals, while a
 * Player-tagged collider is inside its trigger.
 */
using UnityEngine;

public class FireBallsCreator : MonoBehaviour
{
    public float TimeInterval;
    public float minTime = 1.0f;
    public float maxTime = 3.0f;
    public GameObject FireBall;
    bool On;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (On)
        {
            CreateFireBall();
        }

    }

    public void CreateFireBall()
    {
        // Counts down by frame time; at zero or below it spawns one and draws the next wait from
        // minTime to maxTime. TimeInterval's inspector value sets the first delay, and the
        // countdown pauses rather than resets while the player is outside.
        TimeInterval -= Time.deltaTime;
        if (TimeInterval <= 0)
        {
            Instantiate(FireBall, transform.position, Quaternion.identity);
            TimeInterval = Random.Range(minTime, maxTime);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            On = true;
        }
    }
    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            On = false;
        }
    }
}
