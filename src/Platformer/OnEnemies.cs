/*
 * A trigger zone for the player. On entry it activates every object in Enemies, then turns
 * "Enemy"-tagged ones off again if their CharacterMotor reports them dead, so enemies already
 * killed do not come back. Every object in Enemies2 is deactivated.
 */
using UnityEngine;
namespace Platformer
{
public class OnEnemies : MonoBehaviour
    {
        public GameObject[] Enemies;
        public GameObject[] Enemies2;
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
            if (oth.gameObject.CompareTag("Player"))
            {
                for (int i = 0; i < Enemies.Length; i++)
                {
                    Enemies[i].gameObject.SetActive(true);

                    // Only objects tagged "Enemy" are checked, so untagged entries stay active
                    // whatever their state.
                    if (Enemies[i].gameObject.CompareTag("Enemy"))
                    {
                        if (!Enemies[i].GetComponent<CharacterMotor>().IsAlive)
                        {
                            Enemies[i].gameObject.SetActive(false);
                        }
                    }

                }

                for (int i = 0; i < Enemies2.Length; i++)
                {
                    Enemies2[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
