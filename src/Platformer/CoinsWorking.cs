/*
 * Makes a Coin-tagged object a pickup: when a Player-tagged collider enters its trigger, it plays
 * sound 4, adds 5 to the saved "Coinss" total and destroys itself.
 */
using UnityEngine;

namespace Platformer
{
    public class CoinsWorking : MonoBehaviour
    {
        GameObject SM;

        // Start is called before the first frame update
        void Start()
        {
            // Looked up once at start, so an object tagged "sound" with a SoundManager must exist
            // by then.
            SM = GameObject.FindGameObjectWithTag("sound");
     
        }

        private void OnTriggerEnter(Collider other)
        {
           
            if (gameObject.tag == "Coin")
            {
                if (other.gameObject.CompareTag("Player"))
                {
                    SM.GetComponent<SoundManager>().PlaySound(4);
                    int coins = PlayerPrefs.GetInt("Coinss");
                    coins = coins + 5;
                    PlayerPrefs.SetInt("Coinss", coins);
                    Destroy(gameObject);
                }
                   
            }
    }
    }
}
