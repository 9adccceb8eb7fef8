using UnityEngine;

public class DestroyObjects : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// A kinematic body stops falling at once, and the 0.5 s delay keeps it visible briefly before
    /// removal.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("FireBall"))
        {
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            Destroy(other.gameObject,0.5f);
        }
    }
}
