using UnityEngine;

namespace Platformer
{
    public class CheckPoint : MonoBehaviour
    {
        gameplaycontroller GPC;
        int passCounted = 0;
        // Start is called before the first frame update
        void Start()
        {
            GPC = FindObjectOfType<gameplaycontroller>().GetComponent<gameplaycontroller>();
        }
        void Update()
        {

        }

        public void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
            }
        }
        public void OnTriggerExit(Collider other)
        {
            // passCounted and the disabled collider together stop one pass from counting twice.
            if (other.gameObject.CompareTag("Player")&& passCounted==0)
            {
                PlayerPrefs.SetInt("CheckPoint",PlayerPrefs.GetInt("CheckPoint")+1);                
                passCounted = 1;
                // The collider stays off for good, so Delay resetting passCounted has no further
                // effect on this checkpoint.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                Invoke("Delay", 5);
            }
        }
        public void Delay()
        {
            passCounted = 0;
        }
    }
}
