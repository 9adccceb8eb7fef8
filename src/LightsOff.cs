using UnityEngine;

public class LightsOff : MonoBehaviour
{
    public GameObject[] Lights;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only switches the lights off; nothing in this class turns them back on.
    /// </summary>
    void OnTriggerEnter(Collider oth)
    {
        if (oth.gameObject.CompareTag("Player"))
        {
            for (int b = 0; b < Lights.Length; b++)
            {
                Lights[b].gameObject.SetActive(false);
            }
        }
    }
}
