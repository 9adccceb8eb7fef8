using UnityEngine;

public class ChairHandler : MonoBehaviour
{
    public GameObject SitBtn;
    // Start is called before the first frame update
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Making the player's body kinematic stops physics from moving it while the sit button is
    /// offered; nothing here undoes that.
    /// </summary>
    private void OnTriggerEnter(Collider oth)
    {
        if (oth.gameObject.CompareTag("Player"))
        {
            oth.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            SitBtn.gameObject.SetActive(true);
        }
    }
}
