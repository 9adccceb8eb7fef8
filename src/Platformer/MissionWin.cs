using UnityEngine;
namespace Platformer
{
public class MissionWin : MonoBehaviour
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
        /// The player must have a Rigidbody. Making it kinematic freezes its physics before the
        /// level-complete screen is shown.
        /// </summary>
        public void OnTriggerEnter(Collider oth)
        {
            if (oth.gameObject.CompareTag("Player"))
            {
                oth.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                FindObjectOfType<gameplaycontroller>().GetComponent<gameplaycontroller>().ShowLevelComplete();
            }

        }
    }
}
