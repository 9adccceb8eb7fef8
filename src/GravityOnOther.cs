/*
 * When a Player-tagged collider enters this trigger, gravity is turned on for the Rock's
 * Rigidbody, and one second later the Rock's BoxCollider is disabled.
 */
using UnityEngine;

public class GravityOnOther : MonoBehaviour
{
    public GameObject Rock;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider oth)
    {
        if (oth.gameObject.CompareTag("Player"))
        {
            Rock.gameObject.GetComponent<Rigidbody>().useGravity = true;
            // Invoke finds SomeDelay by its name as a string, so renaming the method would
            // silently stop it from running.
            Invoke("SomeDelay", 1f);
        }
    }

    public  void SomeDelay()
    {
        Rock.gameObject.GetComponent<BoxCollider>().isTrigger = false;
        Rock.gameObject.GetComponent<BoxCollider>().enabled = false;
    }
}
