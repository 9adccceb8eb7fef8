// Small working replacements for the outside code that the game's scripts call: the platformer
// kit's character controller (Platformer.CharacterMotor), a scene loader (bl_SceneLoaderUtils)
// and a path mover (SWS.splineMove). Only the members the scripts use.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Platformer
{
    /// <summary>
    /// Turns its character to the yaw Angle each frame, carries out an attack request once and
    /// clears it, and is alive from the start.
    /// </summary>
    public class CharacterMotor : MonoBehaviour
    {
        public float Angle;
        public bool IsAlive = true;
        public bool _wantsToAttack;

        void Update()
        {
            transform.rotation = Quaternion.Euler(0, Angle, 0);
            if (_wantsToAttack)
            {
                _wantsToAttack = false;
                Debug.Log(name + " attacks");
            }
        }
    }
}

namespace SWS
{
    /// <summary>Moves its object forward along +z at speed units a second while enabled.</summary>
    public class splineMove : MonoBehaviour
    {
        public float speed = 5f;

        void Update()
        {
            transform.position = transform.position + new Vector3(0, 0, speed * Time.deltaTime);
        }
    }
}

public static class bl_SceneLoaderUtils
{
    public static bl_SceneLoader GetLoader { get; } = new bl_SceneLoader();
}

/// <summary>Loads the named scene through SceneManager.</summary>
public class bl_SceneLoader
{
    public void LoadLevel(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
