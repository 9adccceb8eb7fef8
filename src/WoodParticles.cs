using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodParticles : MonoBehaviour
{
    public GameObject WoodEffect;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A collider tagged "Tree" shows the effect for 0.8 seconds. A second hit within that time
    /// starts the 0.8 seconds again.
    /// </summary>
    void OnTriggerEnter(Collider oth)
    {
        if(oth.gameObject.CompareTag("Tree")){
            Debug.Log("Tree collion with Axe");
            WoodEffect.gameObject.SetActive(true);
            StopCoroutine("WoodEffecr");
            StartCoroutine("WoodEffecr");
        }
    }

    IEnumerator WoodEffecr(){
        yield return new  WaitForSeconds(0.8f);
        WoodEffect.gameObject.SetActive(false);
    }
}
