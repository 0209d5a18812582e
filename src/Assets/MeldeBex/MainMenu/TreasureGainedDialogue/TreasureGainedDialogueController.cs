/*
 * Fills the treasure-won dialogue each time it is enabled, using the list from
 * QuestService.GetWonTreasures. Four inspector-assigned image groups hold layouts for one to four
 * treasures. Only the group whose size matches the count is shown, and each of its images gets the
 * item's sprite and a label in its child Text. A null list leaves the groups as they were.
 */
using com.jalvaria.core.entities.item;
using Assets.MeldeBex.Services;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.TreasureGainedDialogue
{
	class TreasureGainedDialogueController : MonoBehaviour
	{
        /// <summary>
        /// Each array's length must match its treasure count, because image i receives treasure i.
        /// </summary>
        public Image[] oneTreasure = new Image[1];
        public Image[] twoTreasures = new Image[2];
        public Image[] threeTreasures = new Image[3];
        public Image[] fourTreasures = new Image[4];

		void OnEnable()
		{
		    var wonTreasures = QuestService.GetWonTreasures();
            
            if (wonTreasures != null)
		    {
                // enable representative sprites
                SetImageEnabled(wonTreasures.Count);

		        Image[] images = null;

                // get array of sprites for the amount of won treasures
                switch (wonTreasures.Count)
                {
                    case 1:
                        images = oneTreasure;
                        break;
                    case 2:
                        images = twoTreasures;
                        break;
                    case 3:
                        images = threeTreasures;
                        break;
                    case 4:
                        images = fourTreasures;
                        break;
                }

                // set the sprite and the text for each image
                for (var i = 0; i < wonTreasures.Count; i++)
                {
                    images[i].sprite = ItemService.GetSpriteForItem(wonTreasures[i]);

                    var text = images[i].GetComponentInChildren<Text>();

                    // Coin bags show their coin amount and all other items count as one. For
                    // example, a coin bag of 50 coins gives "50 x " plus the item name, while an
                    // item that is neither a coin bag nor a ticket also gets " Boost" appended.
                    var amount = wonTreasures[i] is CoinBag ? ((CoinBag) wonTreasures[i]).coins : 1;

                    var desc = amount + " x " + ItemService.GetNameOfItem(wonTreasures[i]);
                    if (!(wonTreasures[i] is CoinBag) && !(wonTreasures[i] is Ticket))
                    {
                        desc += " Boost";
                    }

                    text.text = desc;
                }
		    }
		}

        void SetImageEnabled(Image[] images, bool enabled)
	    {
            foreach (var image in images)
            {
                image.gameObject.SetActive(enabled);
            }
	    }

        /// <summary>
        /// A count of zero hides all four groups.
        /// </summary>
        void SetImageEnabled(int amount)
	    {
            SetImageEnabled(oneTreasure, amount == 1);
            SetImageEnabled(twoTreasures, amount == 2);
            SetImageEnabled(threeTreasures, amount == 3);
            SetImageEnabled(fourTreasures, amount == 4);
	    }
    }
}
