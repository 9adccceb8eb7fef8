/*
 * Reacts by tag to colliders entering this object's trigger. Pickup switches on a dragon's
 * Animator, ActionNinja starts a timed dragon sequence, and Enemy calls
 * gameplaycontroller.SkipScene after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

namespace Platformer
{
    public class cameraCutScene : MonoBehaviour
    {
        public GameObject dragon;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnTriggerEnter(Collider oth)
        {
            if (oth.gameObject.CompareTag("Pickup"))
            {
                // FindObjectOfType returns whichever DragonHandler it finds first, not necessarily
                // the one on the dragon field.
                FindObjectOfType<DragonHandler>().GetComponent<DragonHandler>().OnAnim();
            }
            else if (oth.gameObject.CompareTag("ActionNinja"))
            {
                // Started by name, so each ActionNinja entry runs another copy of the sequence,
                // and renaming Delaydragon breaks it without a compile error.
                StartCoroutine("Delaydragon");
            }
            else if (oth.gameObject.CompareTag("Enemy"))
            {
                Invoke("GoToGame", 3f);
            }
        }
        /// <summary>
        /// After 0.3 s, it enables the dragon's splineMove and sets it walking; 3 s later, it runs
        /// and splineMove speed becomes 20; 6 s after that, it flies, about 9.3 s in total.
        /// </summary>
        IEnumerator Delaydragon()
        {
            yield return new WaitForSeconds(0.3f);
            dragon.gameObject.GetComponent<splineMove>().enabled = true;
            dragon.GetComponent<DragonHandler>().Walking();
            yield return new WaitForSeconds(3f);
            dragon.GetComponent<DragonHandler>().Running();
            dragon.gameObject.GetComponent<splineMove>().speed = 20f;

            yield return new WaitForSeconds(6f);
            
            dragon.GetComponent<DragonHandler>().Flying();
        }

        public void GoToGame()
        {
            FindObjectOfType<gameplaycontroller>().GetComponent<gameplaycontroller>().SkipScene();
        }

    }
}
