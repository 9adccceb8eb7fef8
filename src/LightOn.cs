/*
 * Shows every object in Lights while a Player-tagged collider is inside this trigger, and hides
 * them all again when it leaves.
 */
using UnityEngine;

public class LightOn : MonoBehaviour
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

    void OnTriggerEnter(Collider oth)
    {
        if (oth.gameObject.CompareTag("Player"))
        {
            for (int ai = 0; ai < Lights.Length; ai++)
            {
                Lights[ai].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Deactivates every entry in Lights, including any that other code had switched on.
    /// </summary>
    void OnTriggerExit(Collider oth)
    {
        if (oth.gameObject.CompareTag("Player"))
        {
            for (int ai = 0; ai < Lights.Length; ai++)
            {
                Lights[ai].gameObject.SetActive(false);
            }
        }
    }
}
