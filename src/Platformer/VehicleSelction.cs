/*
 * Runs the pre-game selection screen in three steps: costume, sword, then shield. IH and the
 * active panel among Costume, Sword and Shield record which step is open. Each Next/Previous
 * handler hides the current item, moves its index by one inside the array, shows the new item, and
 * shows playButton if the matching "VehicleBuy", "SwordBuy" or "ShieldBuy" key is 1; otherwise it
 * shows BuyButton with the price. Purchases compare the price with the static userCoins, deduct it
 * from "Coinss" and mark the item as owned. The chosen indexes are stored as "SelectedPlayer",
 * "SelectedSword" and "SelectedShield" as the player moves forward and starts GamePlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Platformer
{
    public class VehicleSelction : MonoBehaviour
    {
        public GameObject[] Vehicles;
        public GameObject[] _Swords;
        public GameObject[] _SwordsImgs;
        public GameObject[] _Shields;
        public GameObject[] _ShieldsImgs;
        /// <summary>
        /// One price list for all three categories: prices[i] is the price of costume i, sword i
        /// and shield i alike. It needs an entry for every index any of the three arrays can reach.
        /// </summary>
        public int[] prices;

        public GameObject playButton;
        public GameObject BuyButton;

        /// <summary>
        /// Index of the costume shown. The Next/Previous handlers keep it between 0 and
        /// Vehicles.Length - 1; Start does not reset it.
        /// </summary>
        public int vehicleindex;
        public int Swordindex;
        public int Shieldindex;
        /// <summary>
        /// Static and separate from MainMenuHandler.userCoins. Start loads it from "Coinss".
        /// </summary>
        public static int userCoins;

        public Text userCoinsText;
        GameObject SM;

        /// <summary>
        /// Selection step: 0 costume, 1 sword, 2 shield, set by the Go/Back methods.
        /// </summary>
        public int IH;
        public GameObject Player;

        public GameObject Costume;

        public GameObject Sword;
        public GameObject Shield;

        public GameObject StoreDlg;
        public Text notCoins;

        AdsCallingManager adsManager;

        // Start is called before the first frame update
        void Start()
        {

            SM = GameObject.FindGameObjectWithTag("sound");

            adsManager = FindObjectOfType<AdsCallingManager>();

            // Item 0 of each category is owned, as the next lines show, so the Buy button starts
            // hidden.
            BuyButton.gameObject.SetActive(false);

            IH = 0;

            // Marks the first item of each category as owned on every start, so the default items
            // never need buying.
            PlayerPrefs.SetInt("VehicleBuy" + 0, 1);
            PlayerPrefs.SetInt("SwordBuy" + 0, 1);
            PlayerPrefs.SetInt("ShieldBuy" + 0, 1);

            // A missing key reads as 0 here.
            userCoins = PlayerPrefs.GetInt("Coinss");

            userCoinsText.text = userCoins + string.Empty;

        }

        // Update is called once per frame
        void Update()
        {
            // Writes "Coinss" back with the value just read, so the stored balance stays the same;
            // the label then mirrors userCoins.
            PlayerPrefs.SetInt("Coinss", PlayerPrefs.GetInt("Coinss"));
            userCoinsText.text = string.Empty + userCoins;
        }

        public void ShowStore()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            StoreDlg.gameObject.SetActive(true);
        }

        public void CloseStore()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            StoreDlg.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reads "Coinss" back as soon as the purchase call returns, like the MainMenuHandler store
        /// methods; the other Buy methods repeat this.
        /// </summary>
        public void Buy400()
        {
            adsManager.Purchase_400Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            userCoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy1000()
        {
            adsManager.Purchase_1000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            userCoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy2000()
        {
            adsManager.Purchase_2000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            userCoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy5000()
        {
            adsManager.Purchase_5000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            userCoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy10000()
        {
            adsManager.Purchase_10000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            userCoinsText.text = string.Empty + userCoins.ToString();
        }

        public void Buy15000()
        {
            adsManager.Purchase_15000Coins();
            userCoins = PlayerPrefs.GetInt("Coinss", 0);
            userCoinsText.text = string.Empty + userCoins.ToString();
        }


        /// <summary>
        /// The index moves only while another costume exists. For example, with 3 costumes, index 1
        /// moves to 2, and at index 2 only the click sound plays.
        /// </summary>
        public void ShowNextVehilce()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (vehicleindex + 1 < Vehicles.Length)
            {
                Vehicles[vehicleindex].gameObject.SetActive(false);
                Vehicles[vehicleindex].transform.position = new Vector3(Vehicles[vehicleindex].transform.position.x, Vehicles[vehicleindex].transform.position.y, Vehicles[vehicleindex].transform.position.z);

                vehicleindex++;
                Vehicles[vehicleindex].gameObject.SetActive(true);
                Debug.Log("Vehicleindex" + vehicleindex);
                // An ownership key that was never set reads as 0, so an item not bought shows
                // BuyButton with its price.
                if (PlayerPrefs.GetInt("VehicleBuy" + vehicleindex) == 1)
                {
                    playButton.gameObject.SetActive(true);
                    BuyButton.gameObject.SetActive(false);
                }
                else
                {
                    playButton.gameObject.SetActive(false);
                    BuyButton.gameObject.SetActive(true);
                    // The first child of BuyButton holds the price label.
                    BuyButton.transform.GetChild(0).GetComponent<Text>().text = prices[vehicleindex] + string.Empty;
                }
            }
        }

        /// <summary>
        /// The sword model and its image move together, so _SwordsImgs has to match _Swords index
        /// for index.
        /// </summary>
        public void ShowNextSword()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (Swordindex + 1 < _Swords.Length)
            {

                _SwordsImgs[Swordindex].gameObject.SetActive(false);
                _Swords[Swordindex].gameObject.SetActive(false);
                _Swords[Swordindex].transform.position = new Vector3(_Swords[Swordindex].transform.position.x, _Swords[Swordindex].transform.position.y, _Swords[Swordindex].transform.position.z);

                Swordindex++;
                _Swords[Swordindex].gameObject.SetActive(true);
                _SwordsImgs[Swordindex].gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("SwordBuy" + Swordindex) == 1)
                {
                    playButton.gameObject.SetActive(true);
                    BuyButton.gameObject.SetActive(false);
                }
                else
                {
                    playButton.gameObject.SetActive(false);
                    BuyButton.gameObject.SetActive(true);
                    BuyButton.transform.GetChild(0).GetComponent<Text>().text = prices[Swordindex] + string.Empty;
                }
            }
        }

        /// <summary>
        /// Same steps as ShowNextSword for the shield model and its image, using the "ShieldBuy"
        /// keys.
        /// </summary>
        public void ShowNextShield()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (Shieldindex + 1 < _Shields.Length)
            {
                _ShieldsImgs[Shieldindex].gameObject.SetActive(false);
                _Shields[Shieldindex].gameObject.SetActive(false);
                _Shields[Shieldindex].transform.position = new Vector3(_Shields[Shieldindex].transform.position.x, _Shields[Shieldindex].transform.position.y, _Shields[Shieldindex].transform.position.z);

                Shieldindex++;
                _Shields[Shieldindex].gameObject.SetActive(true);
                _ShieldsImgs[Shieldindex].gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("ShieldBuy" + Shieldindex) == 1)
                {
                    playButton.gameObject.SetActive(true);
                    BuyButton.gameObject.SetActive(false);
                }
                else
                {
                    playButton.gameObject.SetActive(false);
                    BuyButton.gameObject.SetActive(true);
                    BuyButton.transform.GetChild(0).GetComponent<Text>().text = prices[Shieldindex] + string.Empty;
                }
            }
        }

        /// <summary>
        /// Index 0 is the lower limit; at 0 only the click sound plays.
        /// </summary>
        public void ShowPreviousVehilce()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (vehicleindex - 1 >= 0)
            {
                Vehicles[vehicleindex].gameObject.SetActive(false);
                Vehicles[vehicleindex].transform.position = new Vector3(Vehicles[vehicleindex].transform.position.x, Vehicles[vehicleindex].transform.position.y, Vehicles[vehicleindex].transform.position.z);

                vehicleindex--;
                Vehicles[vehicleindex].gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("VehicleBuy" + vehicleindex) == 1)
                {
                    playButton.gameObject.SetActive(true);
                    BuyButton.gameObject.SetActive(false);
                }
                else
                {
                    playButton.gameObject.SetActive(false);
                    BuyButton.gameObject.SetActive(true);
                    BuyButton.transform.GetChild(0).GetComponent<Text>().text = prices[vehicleindex] + string.Empty;
                }
            }
        }

        /// <summary>
        /// Mirror of ShowNextSword, moving one sword back.
        /// </summary>
        public void ShowPreviousSword()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (Swordindex - 1 >= 0)
            {

                _SwordsImgs[Swordindex].gameObject.SetActive(false);
                _Swords[Swordindex].gameObject.SetActive(false);
                _Swords[Swordindex].transform.position = new Vector3(_Swords[Swordindex].transform.position.x, _Swords[Swordindex].transform.position.y, _Swords[Swordindex].transform.position.z);


                Swordindex--;
                _Swords[Swordindex].gameObject.SetActive(true);

                _SwordsImgs[Swordindex].gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("SwordBuy" + Swordindex) == 1)
                {
                    playButton.gameObject.SetActive(true);
                    BuyButton.gameObject.SetActive(false);
                }
                else
                {
                    playButton.gameObject.SetActive(false);
                    BuyButton.gameObject.SetActive(true);
                    BuyButton.transform.GetChild(0).GetComponent<Text>().text = prices[Swordindex] + string.Empty;
                }
            }
        }

        /// <summary>
        /// Mirror of ShowNextShield, moving one shield back.
        /// </summary>
        public void ShowPreviousShield()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (Shieldindex - 1 >= 0)
            {
                _ShieldsImgs[Shieldindex].gameObject.SetActive(false);
                _Shields[Shieldindex].gameObject.SetActive(false);
                _Shields[Shieldindex].transform.position = new Vector3(_Shields[Shieldindex].transform.position.x, _Shields[Shieldindex].transform.position.y, _Shields[Shieldindex].transform.position.z);


                Shieldindex--;
                _Shields[Shieldindex].gameObject.SetActive(true);

                _ShieldsImgs[Shieldindex].gameObject.SetActive(true);
                if (PlayerPrefs.GetInt("ShieldBuy" + Shieldindex) == 1)
                {
                    playButton.gameObject.SetActive(true);
                    BuyButton.gameObject.SetActive(false);
                }
                else
                {
                    playButton.gameObject.SetActive(false);
                    BuyButton.gameObject.SetActive(true);
                    BuyButton.transform.GetChild(0).GetComponent<Text>().text = prices[Shieldindex] + string.Empty;
                }
            }
        }

        /// <summary>
        /// Compares the price with userCoins but subtracts it from the stored "Coinss". For
        /// example, a price of 300 with 500 in both leaves 200 in both. If the price is too high,
        /// notCoins is shown and delay hides it again 1.5 seconds later. A successful purchase also
        /// sets _wantsToAttack on the preview Player's CharacterMotor.
        /// </summary>
        public void PurchaseVehicle()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (prices[vehicleindex] <= userCoins)
            {
                Player.GetComponent<CharacterMotor>()._wantsToAttack = true;
                playButton.gameObject.SetActive(true);
                BuyButton.gameObject.SetActive(false);
                PlayerPrefs.SetInt("VehicleBuy" + vehicleindex, 1);
                userCoins = PlayerPrefs.GetInt("Coinss") - prices[vehicleindex];
                PlayerPrefs.SetInt("Coinss", userCoins);
                userCoinsText.text = userCoins + string.Empty;
            }
            else
            {
                notCoins.gameObject.SetActive(true);
                // Invoked by name. Each failed tap schedules its own call, and each call only
                // hides the message.
                Invoke("delay", 1.5f);
            }
        }

        /// <summary>
        /// Same flow as PurchaseVehicle, using the sword index and the "SwordBuy" key.
        /// </summary>
        public void PurchaseSword()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (prices[Swordindex] <= userCoins)
            {

                Player.GetComponent<CharacterMotor>()._wantsToAttack = true;
                playButton.gameObject.SetActive(true);
                BuyButton.gameObject.SetActive(false);
                PlayerPrefs.SetInt("SwordBuy" + Swordindex, 1);
                userCoins = PlayerPrefs.GetInt("Coinss") - prices[Swordindex];
                PlayerPrefs.SetInt("Coinss", userCoins);
                userCoinsText.text = userCoins + string.Empty;
            }
            else
            {
                notCoins.gameObject.SetActive(true);
                Invoke("delay", 1.5f);
            }
        }

        /// <summary>
        /// Same flow as PurchaseVehicle, using the shield index and the "ShieldBuy" key.
        /// </summary>
        public void PurchaseShield()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            if (prices[Shieldindex] <= userCoins)
            {

                Player.GetComponent<CharacterMotor>()._wantsToAttack = true;
                playButton.gameObject.SetActive(true);
                BuyButton.gameObject.SetActive(false);
                PlayerPrefs.SetInt("ShieldBuy" + Shieldindex, 1);
                userCoins = PlayerPrefs.GetInt("Coinss") - prices[Shieldindex];
                PlayerPrefs.SetInt("Coinss", userCoins);
                userCoinsText.text = userCoins + string.Empty;
            }
            else
            {
                notCoins.gameObject.SetActive(true);
                Invoke("delay", 1.5f);
            }
        }

        /// <summary>
        /// Target of the Invoke("delay") calls in the purchase methods.
        /// </summary>
        public void delay()
        {
            notCoins.gameObject.SetActive(false);
        }

        public void ShowMainMenu()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            bl_SceneLoaderUtils.GetLoader.LoadLevel("MainMenu");
        }


        /// <summary>
        /// Moving forward from the costume step stores the current costume index as
        /// "SelectedPlayer" and turns the preview player to -110.
        /// </summary>
        public void GoToSwordSelection()
        {

            SM.GetComponent<SoundManager>().PlaySound(0);
            IH = 1;
            Costume.gameObject.SetActive(false);
            Sword.gameObject.SetActive(true);
            Shield.gameObject.SetActive(false);
            Player.GetComponent<CharacterMotor>().Angle = -110;
            PlayerPrefs.SetInt("SelectedPlayer", vehicleindex);
        }

        /// <summary>
        /// Moving forward from the sword step stores the sword index as "SelectedSword" and faces
        /// the preview player to angle 0.
        /// </summary>
        public void GoToShieldSelection()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            IH = 2;
            Costume.gameObject.SetActive(false);
            Sword.gameObject.SetActive(false);
            Shield.gameObject.SetActive(true);
            Player.GetComponent<CharacterMotor>().Angle = 0;
            PlayerPrefs.SetInt("SelectedSword", Swordindex);
        }

        /// <summary>
        /// Stores nothing; the sword index is stored again when GoToShieldSelection runs.
        /// </summary>
        public void BackToSwordSelection()
        {

            SM.GetComponent<SoundManager>().PlaySound(0);
            IH = 1;
            Player.GetComponent<CharacterMotor>().Angle = -110;
            Costume.gameObject.SetActive(false);
            Sword.gameObject.SetActive(true);
            Shield.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns to the costume step and turns the preview player to -70. The costume is stored
        /// again on the next GoToSwordSelection.
        /// </summary>
        public void BackToCostumeSelection()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            IH = 0;
            Player.GetComponent<CharacterMotor>().Angle = -70;
            Costume.gameObject.SetActive(true);
            Sword.gameObject.SetActive(false);
            Shield.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only the shield index is stored here; the costume and sword were stored when the player
        /// left their steps.
        /// </summary>
        public void PlayGame()
        {
            SM.GetComponent<SoundManager>().PlaySound(0);
            adsManager.showAdds();


            PlayerPrefs.SetInt("SelectedShield", Shieldindex);

            bl_SceneLoaderUtils.GetLoader.LoadLevel("GamePlay");
        }
    }
}
