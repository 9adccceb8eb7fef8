/*
 * Runs one gameplay session. It reads the chosen level, mode, checkpoint and death count from
 * PlayerPrefs, places the player, builds the level and drives the objective, pause, fail, complete
 * and rating dialogs. Awake either shows the cut-scene assets (CutScene pref 0) or calls SkipScene
 * directly, and SkipScene runs InitPlayer, InitLevel, lights, skybox and the heart display.
 * PlayerPrefs is the shared state: Deaths and CheckPoint survive scene reloads, so a death reloads
 * the scene and the next Awake resumes at the saved checkpoint. While dialogs are open,
 * Time.timeScale is set near zero, and it goes back to 1 when they close or a scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


/// <summary>
/// Per-level data indexed by selectedLevelNum. startPosition[0] is the fresh start,
/// startPosition[n] is the spawn for saved checkpoint n, and the object for that checkpoint is
/// CheckPoints[n-1].
/// </summary>
[Serializable]
public class LevelInfoClass
{
    /// <summary>
    /// Copied into gameplaycontroller.levelTime by SetLevelTimer.
    /// </summary>
    public int LevelTime;
    public GameObject[] startPosition;
    public GameObject[] CheckPoints;
    public string Objective;
    /// <summary>
    /// Copied into gameplaycontroller.levelWin in Start.
    /// </summary>
    public int LevelWin;
}

namespace Platformer
{
    public class gameplaycontroller : MonoBehaviour 
    {
        /// <summary>
        /// Index into LevelInfo, Levels, lights and SkyBoxes, read from the SelectedLevelNum pref
        /// in Awake, so each of those arrays needs an entry for every level index in use.
        /// </summary>
        public int         selectedLevelNum;
        /// <summary>
        /// Mode 0 makes InitLevel instantiate Levels[selectedLevelNum]; any other value spawns
        /// nothing there and hides the timer instead.
        /// </summary>
        private int         Mode;
        private int         levelFailedCont;
        public float       levelTime;
        public Text         Objective;
        public int          levelWin;
        /// <summary>
        /// Lit by RateUs to match the rating chosen.
        /// </summary>
        public Image[]        starsActive;

        public GameObject Player;
        /// <summary>
        /// In Start, this array, Swords and Shields each get only the entry whose index equals the
        /// saved selection activated.
        /// </summary>
        public GameObject[] PlayerShades;
        public GameObject[] Swords;
        public GameObject[] Shields;
        /// <summary>
        /// Needs at least five entries because StarsHeaalthShow addresses indices 0 to 4 directly.
        /// </summary>
        public GameObject[] Hearts;
        public GameObject[] lights;
        public Material[] SkyBoxes;

        public GameObject[] Levels;
        public LevelInfoClass[] LevelInfo;
        public GameObject levelFailed;
        public GameObject levelComplete;
        public GameObject levelPause;
        public GameObject RateDialog;
        public GameObject ObjectiveDlg;
        public Text LevelTimerText;
        public GameObject LevelTimerTextParent;
        private GameObject      startPosition;
        /// <summary>
        /// Becomes true once LevelComplete has shown the completion panel.
        /// </summary>
        public bool         WaitingFlag;            
        /// <summary>
        /// Found by the sound tag in Awake; every dialog handler calls PlaySound through its
        /// SoundManager, so a tagged object with that component has to be in the scene.
        /// </summary>
        private GameObject SM;
        private int unlocklevel;
        /// <summary>
        /// Cached unlockLevel pref, defaulting to 1 when read here; LevelComplete refreshes it
        /// after an unlock.
        /// </summary>
        private int unlockedLevel;
        public Camera Cam;
        int counter;
        /// <summary>
        /// Switched on by SkipScene once the cut scene is over.
        /// </summary>
        public GameObject[] AfterCutScene;
        public Text coins;
        public GameObject CutSceneAssets;
        int levelfailOneTime;

        /// <summary>
        /// Found in Awake; LevelComplete, LevelFailedDlg and LevelPause call showAdds on it.
        /// </summary>
        AdsCallingManager adsManager;
        /// <summary>
        /// Set when the fifth death is counted, so any later LoadAfterDeath call in this scene
        /// instance does nothing.
        /// </summary>
        private int deathLatch;
        private int deaths;

        void Awake()
        {
            // A missing pref reads as 0, which is the first level.
            selectedLevelNum=PlayerPrefs.GetInt("SelectedLevelNum");
            Mode=PlayerPrefs.GetInt("Mode");
            
            // CutScene 0 means the intro has not yet been skipped, so its assets are shown and the
            // gameplay camera is hidden. SkipScene then saves 1, so later loads of this scene,
            // including reloads after a death, skip straight to setup.
            if (PlayerPrefs.GetInt ("CutScene") == 0)
            {
                CutSceneAssets.gameObject.SetActive(true);
                Cam.gameObject.SetActive(false);
            }
            else
            {
                SkipScene();
            }
            
            adsManager = FindObjectOfType<AdsCallingManager>();
            
            SM=GameObject.FindGameObjectWithTag("sound");
            unlockedLevel=PlayerPrefs.GetInt("unlockLevel",1);
            // Runs on every load of this scene, so the objective dialog also reappears after each
            // death reload.
            ShowLevelObjective();
        }

        /// <summary>
        /// Shows 5 minus Deaths hearts, hiding from the highest index down. For example, Deaths 2
        /// keeps Hearts[0] to Hearts[2] on and turns Hearts[3] and Hearts[4] off. A Deaths value
        /// outside 0 to 4 changes no heart.
        /// </summary>
        public void StarsHeaalthShow()
        {
            if (PlayerPrefs.GetInt("Deaths") == 0)
            {
                Hearts[4].gameObject.SetActive(true);
                Hearts[3].gameObject.SetActive(true);
                Hearts[2].gameObject.SetActive(true);
                Hearts[1].gameObject.SetActive(true);
                Hearts[0].gameObject.SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Deaths") == 1)
            {
                Hearts[4].gameObject.SetActive(false);
                Hearts[3].gameObject.SetActive(true);
                Hearts[2].gameObject.SetActive(true);
                Hearts[1].gameObject.SetActive(true);
                Hearts[0].gameObject.SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Deaths") == 2)
            {
                Hearts[4].gameObject.SetActive(false);
                Hearts[3].gameObject.SetActive(false);
                Hearts[2].gameObject.SetActive(true);
                Hearts[1].gameObject.SetActive(true);
                Hearts[0].gameObject.SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Deaths") == 3)
            {
                Hearts[4].gameObject.SetActive(false);
                Hearts[3].gameObject.SetActive(false);
                Hearts[2].gameObject.SetActive(false);
                Hearts[1].gameObject.SetActive(true);
                Hearts[0].gameObject.SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Deaths") == 4)
            {
                Hearts[4].gameObject.SetActive(false);
                Hearts[3].gameObject.SetActive(false);
                Hearts[2].gameObject.SetActive(false);
                Hearts[1].gameObject.SetActive(false);
                Hearts[0].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Saves the skip, places the player and builds the level before the gameplay camera comes
        /// on. CutSceneAssets is hidden and then destroyed, so this method works only once per
        /// scene load.
        /// </summary>
        public void SkipScene()
        {
            PlayerPrefs.SetInt("CutScene", 1);
            InitPlayer();
            InitLevel();
            // lights and SkyBoxes are indexed by level just like LevelInfo, so each needs an entry
            // for the selected level.
            lights[selectedLevelNum].gameObject.SetActive(true);
            RenderSettings.skybox = SkyBoxes[selectedLevelNum];
            Cam.gameObject.SetActive(true);
            CutSceneAssets.gameObject.SetActive(false);
            
            for (int i = 0; i < AfterCutScene.Length; i++)
            {
                AfterCutScene[i].gameObject.SetActive(true);
            }
            StarsHeaalthShow();
            Destroy(CutSceneAssets);
        }

        // Use this for initialization
        void Start () 
        {
            // Uses selectedLevelNum, which Awake has already read.
            levelWin = LevelInfo[selectedLevelNum].LevelWin;
            // Levels 2 and 3 get a 30-unit far clip plane; the other levels keep the camera's own
            // setting.
            if(selectedLevelNum==3||selectedLevelNum==2)
            {
                Cam.farClipPlane=30f;
            }
            // Each loop hides every variant and then shows only the one whose index equals the
            // saved choice; a saved index past the array end leaves them all hidden.
            for (int i = 0; i < PlayerShades.Length; i++)
            {
                PlayerShades[i].gameObject.SetActive(false);
                if (i == PlayerPrefs.GetInt("SelectedPlayer"))
                {
                    PlayerShades[i].gameObject.SetActive(true);
                }
            }

            for (int i = 0; i < Swords.Length; i++)
            {
                Swords[i].gameObject.SetActive(false);
                if (i == PlayerPrefs.GetInt("SelectedSword"))
                {
                    Swords[i].gameObject.SetActive(true);
                }
            }
            
            for (int i = 0; i < Shields.Length; i++)
            {
                Shields[i].gameObject.SetActive(false);
                if (i == PlayerPrefs.GetInt("SelectedShield"))
                {
                    Shields[i].gameObject.SetActive(true);
                }
            }
         }

        /// <summary>
        /// Adds one to the saved Deaths total. For the first four deaths, it reloads GamePlay,
        /// where InitPlayer reuses the saved checkpoint and fewer hearts show. On the fifth death,
        /// the total goes from 4 to 5, deathLatch is set and LevelFailed starts instead of a
        /// reload.
        /// </summary>
        public void LoadAfterDeath()
        {
            if(PlayerPrefs.GetInt("Deaths") <= 5 && deathLatch == 0)
            {
                // Counts this death in the saved total.
                PlayerPrefs.SetInt("Deaths", PlayerPrefs.GetInt("Deaths")+1);
                deaths=PlayerPrefs.GetInt("Deaths");
                if(deaths > 4)
                {
                    deathLatch++;
                    LevelFailed();
                }
                else
                {
                    // Once the fail panel is up, this skips the reload so the panel stays on
                    // screen.
                    if(!levelFailed.gameObject.activeInHierarchy)
                    {
                        SceneManager.LoadScene("GamePlay");    
                    }
                }
            }
        }
        
        void Update()
        {
            // Refreshes the coin label from the Coinss pref every frame, so coins saved by any
            // code show up without a direct call.
            coins.text = string.Empty + PlayerPrefs.GetInt("Coinss").ToString();
        }

        /// <summary>
        /// Picks the spawn from the saved CheckPoint value n. startPosition[n] supplies position
        /// and rotation, CheckPoints[n-1] is deactivated, and the CharacterMotor Angle is set for
        /// each level and checkpoint pair. For example, CheckPoint 2 on level 1 uses
        /// startPosition[2], deactivates CheckPoints[1] and sets Angle to 90. Pairs with no branch,
        /// such as checkpoint 3 or 4 on level 4 or any level above 4, leave the player where the
        /// scene put it.
        /// </summary>
        public void InitPlayer()
        {
            if(PlayerPrefs.GetInt("CheckPoint") == 0)
            {
                if(selectedLevelNum == 0)
                {
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[0].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[0].transform.rotation;
                }
                else if(selectedLevelNum == 1)
                {
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[0].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[0].transform.rotation;
                }
                else if(selectedLevelNum == 2)
                {
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[0].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[0].transform.rotation;
                }
                else if(selectedLevelNum == 3)
                {
                    // On a fresh start, only level 3 sets Angle; the other levels keep the Angle
                    // the motor already has.
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;                   
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[0].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[0].transform.rotation;
                }
                else if (selectedLevelNum == 4)
                {
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[0].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[0].transform.rotation;
                }
            }
            else if((PlayerPrefs.GetInt("CheckPoint") == 1))
            {
                if(selectedLevelNum == 0)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 0f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[1].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[1].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[0].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 1)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[1].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[1].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[0].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 2)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[1].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[1].transform.rotation; 
                    LevelInfo[selectedLevelNum].CheckPoints[0].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 3)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = -90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[1].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[1].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[0].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 4)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = -90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[1].transform.position;
                     Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[1].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[0].gameObject.SetActive(false);
                }
            }
            else if(PlayerPrefs.GetInt("CheckPoint") == 2)
            {
                if(selectedLevelNum == 0)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[2].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[2].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[1].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 1)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[2].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[2].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[1].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 2)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[2].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[2].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[1].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 3)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[2].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[2].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[1].gameObject.SetActive(false);
                }
                else if (selectedLevelNum == 4)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = -90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[2].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[2].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[1].gameObject.SetActive(false);
                }
            }
            else if(PlayerPrefs.GetInt("CheckPoint") == 3)
            {
                if(selectedLevelNum == 0)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[3].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[3].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[2].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 1)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 180f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[3].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[3].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[2].gameObject.SetActive(false);
                }
                else if (selectedLevelNum == 2)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[3].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[3].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[2].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 3)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 180f*10f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[3].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[3].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[2].gameObject.SetActive(false);
                }
            }
            else if(PlayerPrefs.GetInt("CheckPoint") == 4)
            {
                if(selectedLevelNum == 0)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 180f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[4].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[4].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[3].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 1)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 90f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[4].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[4].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[3].gameObject.SetActive(false);
                }
                else if (selectedLevelNum == 2)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 0f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[4].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[4].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[3].gameObject.SetActive(false);
                }
                else if(selectedLevelNum == 3)
                {
                    Player.gameObject.GetComponent<CharacterMotor>().Angle = 0f;
                    Player.transform.position = LevelInfo[selectedLevelNum].startPosition[4].transform.position;
                    Player.transform.rotation = LevelInfo[selectedLevelNum].startPosition[4].transform.rotation;
                    LevelInfo[selectedLevelNum].CheckPoints[3].gameObject.SetActive(false);
                }
            }
        }

        public void InitLevel()
        {
            // Mode 0 spawns the level prefab at the origin, while other modes rely on what is
            // already in the scene and hide the timer.
            if(Mode== 0)
            {
                Instantiate(Levels[selectedLevelNum],new Vector3(0,0,0),Quaternion.identity);
            }
            else
            {
                LevelTimerTextParent.gameObject.SetActive(false);
            }
            
        }
        public void SetPlayerPosition ()
        {
        }

        public void SetLevelTimer()
        {
            // Copies the level's LevelTime into levelTime and shows it in the timer label.
            levelTime=LevelInfo[selectedLevelNum].LevelTime;
            LevelTimerText.text=levelTime.ToString();
        }
        
        public void ShowLevelObjective()
        {
            // Time stays almost stopped until CloseObjective sets timeScale back to 1.
            Time.timeScale = 0.00001f;
            ObjectiveDlg.gameObject.SetActive(true);
            Objective.text=LevelInfo[selectedLevelNum].Objective.ToString();

        }

        public void CloseObjective()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            ObjectiveDlg.gameObject.SetActive(false);
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Clears Deaths and CheckPoint so the next level starts at startPosition[0] with full
        /// hearts. The level index moves up only while it is below 4, so at 4 the same level
        /// reloads. The index is saved for Awake to read, and normal time is restored before the
        /// load.
        /// </summary>
        public void NextLevelClick()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            PlayerPrefs.SetInt("i", 5);
            PlayerPrefs.SetInt("Deaths", 0);
            PlayerPrefs.SetInt("CheckPoint", 0);
            
            if (selectedLevelNum < 4)
            {
                selectedLevelNum++;
            }

            PlayerPrefs.SetInt("SelectedLevelNum", selectedLevelNum);
            Time.timeScale = 1f;
            Application.LoadLevel("Gameplay");
        }
        public void ShowLevelComplete()
        {
            // The coroutine is started by its name, so it has to stay called LevelComplete.
            StartCoroutine("LevelComplete");
            // Adds 100 coins to the saved total straight away, mirrored in
            // MainMenuHandler.userCoins, while the panel appears two seconds later; each call adds
            // another 100.
            MainMenuHandler.userCoins = PlayerPrefs.GetInt("Coinss") + 100;
            PlayerPrefs.SetInt("Coinss", MainMenuHandler.userCoins);
        }

        /// <summary>
        /// Shows ads, then waits two seconds of scaled time before the panel. The rating dialog is
        /// offered only when rateDone is 0 and the saved level index is above 0. The unlock happens
        /// only when the finished level index equals the saved unlockLevel, so replaying an earlier
        /// level unlocks nothing; for example, finishing level 2 with unlockLevel 2 saves 3.
        /// </summary>
        IEnumerator LevelComplete()
        {
            adsManager.showAdds();
            yield return new WaitForSeconds(2);
            SM.GetComponent<SoundManager>().PlaySound(1);
            if (PlayerPrefs.GetInt("rateDone") == 0 && PlayerPrefs.GetInt("SelectedLevelNum", 0) > 0)
            {
                RateDialog.gameObject.SetActive(true);
            }
            levelComplete.gameObject.SetActive(true);
            WaitingFlag=true;            
            if(PlayerPrefs.GetInt("SelectedLevelNum", 0) == PlayerPrefs.GetInt("unlockLevel", 0))
            {
                PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 0) + 1);
                unlockedLevel = PlayerPrefs.GetInt("unlockLevel", 0);
            }
        }

        public void LevelFailed()
        {
            // Started by name like LevelComplete, so the coroutine name must match this string.
            StartCoroutine("LevelFailedDlg");
        }

        /// <summary>
        /// After two seconds of scaled time, time is slowed to near zero and the fail panel is
        /// shown; LoadAfterDeath checks that panel and stops reloading once it is up.
        /// </summary>
        IEnumerator LevelFailedDlg()
        {
            adsManager.showAdds();
            yield return new WaitForSeconds(2);
            Time.timeScale=0.0001f;
            SM.GetComponent<SoundManager>().PlaySound(2);
            levelFailed.gameObject.SetActive(true);
        }
        /// <summary>
        /// Ads and the click sound start before time is slowed; ResumeLevel sets timeScale back to
        /// 1 and hides the panel.
        /// </summary>
        public void LevelPause()
        {
            adsManager.showAdds();
            SM.GetComponent<SoundManager>().PlaySound(0);
            Time.timeScale=0.0001f;
            levelPause.gameObject.SetActive(true);
        }
        public void ResumeLevel()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            Time.timeScale=1f;
            levelPause.gameObject.SetActive(false);
        }
        /// <summary>
        /// Resets Deaths and CheckPoint, so the reloaded scene starts from startPosition[0] with
        /// every heart shown.
        /// </summary>
        public void RestartLevel()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            PlayerPrefs.SetInt("i", 5);
            PlayerPrefs.SetInt("Deaths", 0);
            PlayerPrefs.SetInt("CheckPoint", 0);
            Application.LoadLevel("Gameplay");
            Time.timeScale = 1f;
        }
        
        /// <summary>
        /// Leaves Deaths and CheckPoint saved, so the next load of this scene resumes from them.
        /// </summary>
        public void GotoMainMenu()
        {
            Time.timeScale = 1f;
            SM.GetComponent<SoundManager>().PlaySound(0);
             Application.LoadLevel("MainMenu"); 
        }

        /// <summary>
        /// Rating 4 lights every star but the last, rating 5 lights all of them, and any other
        /// rating lights none. Every rating saves rateDone as 1, which stops LevelComplete from
        /// offering the dialog again, and then opens the platform store page for
        /// Application.identifier.
        /// </summary>
        public void RateUs(int rating)
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if(rating == 4)
            {
                for (int i = 0; i < starsActive.Length - 1; i++)
                {
                    starsActive[i].gameObject.SetActive(true);
                }
            }
            else if(rating == 5)
            {
                for (int i = 0; i < starsActive.Length; i++)
                {
                    starsActive[i].gameObject.SetActive(true);
                }
            }
            PlayerPrefs.SetInt("rateDone", 1);
            Application.OpenURL("market://details?id=" + Application.identifier);
        }

        public void CloseRate()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            // Dismissing leaves rateDone at 0, so the dialog is offered again after the next level
            // completed with a saved level index above 0.
            PlayerPrefs.SetInt("rateDone", 0);
            RateDialog.gameObject.SetActive(false);
        }
    }   
}
