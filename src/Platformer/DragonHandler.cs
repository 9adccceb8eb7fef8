/*
 * Drives the dragon's Animator by setting exactly one of IsWalking, IsRunning and IsFlying true
 * and the other two false, so transitions see one movement state at a time; OnAnim switches the
 * Animator component on.
 */
using UnityEngine;

namespace Platformer
{
    public class DragonHandler : MonoBehaviour
    {
        /// <summary>
        /// Cached in Start, so Walking, Running and Flying work even while the Animator component
        /// is still disabled.
        /// </summary>
        public Animator DH;
        // Start is called before the first frame update
        void Start()
        {
            DH = GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update()
        {

        }
        public void OnAnim()
        {
            gameObject.GetComponent<Animator>().enabled = true;
        }
        public void Walking()
        {
            DH.SetBool("IsWalking",true);
            DH.SetBool("IsRunning",false);
            DH.SetBool("IsFlying",false);
        }
        public void  Running()
        {
            DH.SetBool("IsWalking",false);
            DH.SetBool("IsRunning",true);
            DH.SetBool("IsFlying",false);
        }

        public void Flying()
        {
            DH.SetBool("IsWalking",false);
            DH.SetBool("IsRunning",false);
            DH.SetBool("IsFlying",true);
        }
    }
}
