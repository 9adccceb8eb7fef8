using UnityEngine;

public class Rotator : MonoBehaviour
{
    public int speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This spins about the local Y axis at 15 × speed degrees per second, so a speed of 2
        // gives 30 degrees per second.
        transform.Rotate(0, 15 * speed * Time.deltaTime, 0);
    }
}
