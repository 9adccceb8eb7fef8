/*
 * Switches the view between a row of option buttons and one of three inventory panels.
 * SelectOption(i) remembers i, hides all buttons, sets the Player's CharacterMotor Angle for that
 * choice and shows panel i. BackToOptions undoes this by showing the buttons again and hiding the
 * panel it remembered. So the two calls are expected to alternate, with SelectOption coming first.
 */
using UnityEngine;


namespace Platformer
{
    public class InventoryHandler : MonoBehaviour
    {
        public GameObject[] InventoryCollection;
        public GameObject[] InventoryButtons;
        public int InventoryMode;
        public GameObject Player;
        /// <summary>
        /// Holds the last index passed to SelectOption, even one outside 0 to 2; BackToOptions
        /// reads it to choose which panel to hide.
        /// </summary>
        int selectedOption;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Only 0, 1 and 2 change the view. 0 sets Angle to -70, 1 sets it to -90 and 2 sets it to
        /// 0, and each shows the matching InventoryCollection entry. Any other i leaves buttons and
        /// panels as they were but is still stored in selectedOption.
        /// </summary>
        public void SelectOption(int i)
        {
            selectedOption = i;
            if (i == 0)
            {
                InventoryMode = 0;

                for (int bi = 0; bi < InventoryButtons.Length; bi++)
                {
                    InventoryButtons[bi].gameObject.SetActive(false);
                }
                Player.GetComponent<CharacterMotor>().Angle = -70f;
                InventoryCollection[0].gameObject.SetActive(true);
            }
            else if (i == 1)
            {
                InventoryMode = 1;
                for (int bi = 0; bi < InventoryButtons.Length; bi++)
                {
                    InventoryButtons[bi].gameObject.SetActive(false);
                }
                Player.GetComponent<CharacterMotor>().Angle = -90f;
                InventoryCollection[1].gameObject.SetActive(true);
            }
            else if (i == 2)
            {
                InventoryMode = 2;
                for (int bi = 0; bi < InventoryButtons.Length; bi++)
                {
                    InventoryButtons[bi].gameObject.SetActive(false);
                }
                Player.GetComponent<CharacterMotor>().Angle = 0f;
                InventoryCollection[2].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// selectedOption must be a valid panel index; after an out of range choice this lookup can
        /// fail.
        /// </summary>
        public void BackToOptions()
        {
            for (int bi = 0; bi < InventoryButtons.Length; bi++)
            {
                InventoryButtons[bi].gameObject.SetActive(true);
            }
            InventoryCollection[selectedOption].gameObject.SetActive(false);
        }
    } 
}
