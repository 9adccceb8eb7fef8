using UnityEngine;

public class GravityOn : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    /// <summary>
    /// The first touch by the Player lets this body fall under physics.
    /// </summary>
    void OnTriggerEnter(Collider oth)
    {
        if(oth.gameObject.CompareTag("Player"))
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
