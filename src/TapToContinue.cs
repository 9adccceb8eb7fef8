using UnityEngine;

using UnityEngine.SceneManagement;


public class TapToContinue : MonoBehaviour

{
    bool isLoading;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// isLoading never resets, so repeated taps start only one load of MainMenu.
    /// </summary>
    public void TapTo_Cont(){
        if(!isLoading)
        {
            isLoading = true;
            bl_SceneLoaderUtils.GetLoader.LoadLevel("MainMenu");
        }



    }
}
