/*
 * Sets the raffle dialogue's text to one of three localized strings loaded by id through
 * TextUtils: maintenance, raffle running, or inconsistent state.
 */
using UnityEngine;
using Assets.MeldeBex.Utils;
using UnityEngine.UI;

namespace Assets.MeldeBex.GUI.UIElements
{
    class RaffleDialogueTextModifierScript : MonoBehaviour
    {
        public Text textObject;

        /// <summary>
        /// True picks the maintenance text and false the raffle-running text; either way the
        /// previous text is replaced.
        /// </summary>
        public void ChangeTextForMaintenance(bool maintenance)
        {
            if (maintenance)
            {
                textObject.text = TextUtils.LoadStringFromId("MaintenanceText");
            }
            else
            {
                textObject.text = TextUtils.LoadStringFromId("RaffleRunningText");
            }
        }

        public void ChangeTextForBug()
        {
            textObject.text = TextUtils.LoadStringFromId("InconsistentText");
        }
    }
}
