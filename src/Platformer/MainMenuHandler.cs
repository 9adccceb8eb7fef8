/*
 * Drives the main menu scene: on start it grants a one-time coin balance, resets per-run gameplay
 * keys in PlayerPrefs, hides the menu for seven seconds and then shows it, and applies the
 * all-levels purchase state to the level buttons. Button handlers switch panels (store, settings,
 * mode and level selection), play click sound 0 through the SoundManager on the "sound"-tagged
 * object, and store the chosen level and mode in PlayerPrefs. The coin balance is kept in the
 * static userCoins, which Update copies to CoinsText every frame; the store handlers reload it
 * from the "Coinss" key after each purchase call. SM and adsManager are looked up in Start, so
 * handlers that use them depend on Start having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;


namespace Platformer
{

public class MainMenuHandler : MonoBehaviour
    {
        public GameObject mainmenu;
        public GameObject SettingsDlg;

        public GameObject StoreDlg;
        public GameObject ModeSelection;
        /// <summary>
        /// Object tagged "sound", found once in Start; every click handler gets its SoundManager
        /// component on each call.
        /// </summary>
        GameObject SM;

        public GameObject LoadingScreen;

        /// <summary>
        /// Levels, lockImg and TickImgs are read with the same index, so lockImg and TickImgs need
        /// an entry for each level that the loops below reach.
        /// </summary>
        public GameObject[] Levels;
        public Image[] lockImg;
        public Image[] TickImgs;
        /// <summary>
        /// Mirrors the "unlockLevel" key: the highest level index that is open, counted
        /// inclusively.
        /// </summary>
        public int playerprefValue;
        public Slider slider;
        public AudioSource Audio;
        public Image True;
        public Image False;

        /// <summary>
        /// 0 while sound is on and the True icon is shown, 1 while it is off; SoundClick moves it
        /// between these two values.
        /// </summary>
        int soundState;

        /// <summary>
        /// Static, so all MainMenuHandler instances share one balance; it is a separate field from
        /// VehicleSelction.userCoins.
        /// </summary>
        public static int userCoins;
        public Text CoinsText;

        public GameObject LoadingScreenObj;

        public Slider slider1;

        /// <summary>
        /// Held in a field so the Loading coroutine can poll the same operation on every frame.
        /// </summary>
        AsyncOperation async;
        AdsCallingManager adsManager;




        public GameObject Remove_AdsButton;


        public GameObject purchaseLevelsButton;


        
        public ChartboostManager cb;
        void Start()
        {
            // A missing "JustOne" key reads as 0, so the 20-coin grant happens on the first launch
            // and is skipped afterwards once the flag is 1.
            if(PlayerPrefs.GetInt("JustOne") == 0)
            {
                PlayerPrefs.SetInt("Coinss", 20);
                PlayerPrefs.SetInt("JustOne", 1);
            }

            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            // Sends the stored coin count to the leaderboard each time the menu starts.
            PlayGamesScript.AddScoreToLeaderboard("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("Coinss"));

            adsManager = FindObjectOfType<AdsCallingManager>();

            // Has to come before UnLockAllLevels below, which plays a click through SM when all
            // levels are bought.
            SM = GameObject.FindGameObjectWithTag("sound");

            ModeSelection.gameObject.SetActive(false);

         

            SettingsDlg.gameObject.SetActive(false);
            True.gameObject.SetActive(true);
            False.gameObject.SetActive(false);

            // Keeps mainmenu hidden for the first seven seconds of the scene; see
            // LoadScreenDisplay.
            StartCoroutine("LoadScreenDisplay");

            UnLockAllLevels();

            // Resets the per-run keys every time the menu loads: checkpoint, death count, "i" set
            // to 5 and the cutscene flag.
            PlayerPrefs.SetInt("CheckPoint",0);
            PlayerPrefs.SetInt("Deaths", 0);
            PlayerPrefs.SetInt("i", 5);
            PlayerPrefs.SetInt("CutScene", 0);

        }

        /// <summary>
        /// WaitForSeconds uses scaled time, so the menu appears after seven game-time seconds.
        /// </summary>
        IEnumerator LoadScreenDisplay()
        {
            mainmenu.gameObject.SetActive(false);
            yield return new WaitForSeconds(7f);
            mainmenu.gameObject.SetActive(true);
        }

        /// <summary>
        /// Awake runs before Start, so a previous ad-removal purchase hides the button before the
        /// first frame.
        /// </summary>
        void Awake()
        {
            if (PlayerPrefs.GetInt("RemoveAds") == 1)
            {
                Remove_AdsButton.gameObject.SetActive(false);
            }
        }


        public void OpenCoinsStore()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            StoreDlg.gameObject.SetActive(true);
        }

        public void CloseCoinsStore()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            StoreDlg.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reads "Coinss" back as soon as the purchase call returns, so the label shows the new
        /// total only if the call has already stored it. The other Buy methods follow the same
        /// pattern.
        /// </summary>
        public void Buy400()
        {
            adsManager.Purchase_400Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            CoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy1000()
        {
            adsManager.Purchase_1000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            CoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy2000()
        {
            adsManager.Purchase_2000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            CoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy5000()
        {
            adsManager.Purchase_5000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            CoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy10000()
        {
            adsManager.Purchase_10000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            CoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy15000()
        {
            adsManager.Purchase_15000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            CoinsText.text = string.Empty + userCoins.ToString();
        }


        /// <summary>
        /// With "Buy_All_Levels" at 1, it enables every level button, hides every lock and stores
        /// Levels.Length - 1 as "unlockLevel" so LevelCheck also opens them all. For example, 10
        /// levels stores 9. In any other case the buttons are left alone and the purchase button is
        /// shown.
        /// </summary>
        public void UnLockAllLevels()
        {
                if (PlayerPrefs.GetInt("Buy_All_Levels", 0) == 1)
                {
                    SM.GetComponent<SoundManager>().PlaySound(0);
                    for (int i = 0; i < Levels.Length; i++)
                    {
                        Levels[i].GetComponent<Button>().interactable = true;
                        lockImg[i].gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("unlockLevel", Levels.Length - 1);
                    playerprefValue = PlayerPrefs.GetInt("unlockLevel");

                    purchaseLevelsButton.gameObject.SetActive(false);
                }
                else
                {
                    purchaseLevelsButton.gameObject.SetActive(true);
                }
            
           
        }


        /// <summary>
        /// Opens levels 0 through "unlockLevel", including the last one. For example, a stored 2
        /// enables buttons 0, 1 and 2. A missing key reads as 0, so level 0 is always open.
        /// ShowModeSelection calls this each time the panel opens.
        /// </summary>
        public void LevelCheck()
        {
            playerprefValue = PlayerPrefs.GetInt("unlockLevel", 0);
            for (var i = 0; i <= playerprefValue; i++)
            {
                Levels[i].GetComponent<Button>().interactable = true;
                lockImg[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The music volume follows the slider every frame, and the label mirrors userCoins, so any
        /// assignment to the static field shows on the next frame.
        /// </summary>
        void Update()
        {
            Audio.volume = slider.value;
            CoinsText.text = string.Empty + userCoins.ToString();
        }

        /// <summary>
        /// Shows only tick l and hides every other tick, then stores l as "SelectedLevelNum". If l
        /// is outside the array, every tick is hidden but l is still stored.
        /// </summary>
        public void SelectLevel(int l)
        {
            for (var index = 0; index < TickImgs.Length; index++)
            {
                if (index == l)
                {
                    TickImgs[l].gameObject.SetActive(true);
                }
                else
                {
                    TickImgs[index].gameObject.SetActive(false);
                }
            }

            PlayerPrefs.SetInt("SelectedLevelNum", l);

        }

        /// <summary>
        /// Index of the level page that is shown. It starts at 0, and NextLevelClick and
        /// PrevLevelClick keep it between 0 and Levels.Length - 1.
        /// </summary>
        int levelIndex;

        public void NextLevelClick()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            // On the last page the click still plays the sound but nothing changes.
            if (levelIndex < (Levels.Length - 1))
            {
                Levels[levelIndex].gameObject.SetActive(false);
                levelIndex++;
                Levels[levelIndex].gameObject.SetActive(true);
            }

        }

        public void PrevLevelClick()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (levelIndex > 0)
            {
                Levels[levelIndex].gameObject.SetActive(false);
                levelIndex--;
                Levels[levelIndex].gameObject.SetActive(true);
            }
        }

        public void ShowMainMneu()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);

            cb.showchartBoost();
            mainmenu.gameObject.SetActive(true);
            ModeSelection.gameObject.SetActive(false);
        }
        /// <summary>
        /// LevelCheck runs first so the lock state is current before the panel becomes visible.
        /// </summary>
        public void ShowModeSelection()
        {
            LevelCheck();
            SM.GetComponent<SoundManager>().PlaySound(0);
            mainmenu.gameObject.SetActive(false);
            ModeSelection.gameObject.SetActive(true);
        }

        public void SelectedMode(int n)
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            PlayerPrefs.SetInt("Mode", n);
        }
        /// <summary>
        /// Goes to "InventoryScene" through the bl_SceneLoaderUtils loader, not through the Loading
        /// coroutine below.
        /// </summary>
        public void GoToGamePlay()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            bl_SceneLoaderUtils.GetLoader.LoadLevel("InventoryScene");
        }

        public void ShowSettings()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            SettingsDlg.gameObject.SetActive(true);
        }

        public void CloseSettings()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            SettingsDlg.gameObject.SetActive(false);
        }

        /// <summary>
        /// From state 0 it shows the False icon and deactivates the music AudioSource's object,
        /// which stops playback, then moves to 1. Any other state reverses this. The starting state
        /// 0 matches Start, which shows the True icon.
        /// </summary>
        public void SoundClick()
        {
            if (soundState == 0)
            {

                False.gameObject.SetActive(true);
                True.gameObject.SetActive(false);
                Audio.gameObject.SetActive(false);
               
                soundState++;

            }

            else if (soundState != 0)
            {
                False.gameObject.SetActive(false);
                True.gameObject.SetActive(true);
                Audio.gameObject.SetActive(true);
              
                soundState--;
            }

           
        }

        public void MoreApps()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");

        }

        public void ShowRateUs()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            // Builds the store link from the running app's Application.identifier.
            Application.OpenURL("market://details?id=" + Application.identifier);
        }

        /// <summary>
        /// The button is hidden here only if the purchase call has set "RemoveAds" to 1 by the time
        /// it returns. Otherwise Awake hides it the next time the scene loads.
        /// </summary>
        public void RemoveAds()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            adsManager.Purchase_RemoveAds();
            if (PlayerPrefs.GetInt("RemoveAds") == 1)
            {
                Remove_AdsButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// UnLockAllLevels checks "Buy_All_Levels" right after the purchase call, with the same
        /// timing as the store methods.
        /// </summary>
        public void PurchaseAllLevels()
        {
            adsManager.Purchase_AllLevels();
            UnLockAllLevels();
          
        }


        public void loadingscreen()
        {
            StartCoroutine(Loading());
        }
        /// <summary>
        /// Unity holds progress at 0.9 while allowSceneActivation is false. The loop therefore
        /// waits for that value, fills the bar and allows activation. isDone becomes true once the
        /// scene activates, which ends the loop.
        /// </summary>
        IEnumerator Loading()
        {
            LoadingScreenObj.SetActive(true);
            async = SceneManager.LoadSceneAsync("GamePlay");
            async.allowSceneActivation = false;
            while (!async.isDone)
            {
                slider1.value = async.progress;
                if (async.progress == 0.9f)
                {
                    slider1.value = 1f;
                    async.allowSceneActivation = true;
                }

                // Yields once per frame so the slider redraws while the scene loads.
                yield return null;
            }

        }


    }
}
