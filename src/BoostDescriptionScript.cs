/*
 * Drives the shop's item detail panel. Selecting an item shows its name, description and buy
 * button. Buying deducts coins locally, adds the item to the player, writes an ItemBoughtAction to
 * disk and animates the coin change. OnEnable reselects the remembered item, or a ticket the first
 * time. Update watches the static BuyableItemScript.preselectedItem, so other code can request an
 * item, and clears that request once an entry matches.
 */
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu.Items;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.boost;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Shop;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.UI;
using System;

	public class BoostDescriptionScript : MonoBehaviour
	{

		public Text totalCoinsText;
		public GameObject totalCoinsAnimatedText;
		public Text itemName;
		public Text itemDescription;
		public BuyableItemScript shownItem;
		public BuyableItemScript selectedItem;
		public Animator NotEnoughMoneyAnimator;

		public GameObject item;
		public GameObject buyButton;
		/// <summary>
		/// Blocks repeated BuyItem calls during the half-second tween started on each purchase.
		/// </summary>
		private bool buyingInProgress = false;

		public GameObject[] buyableItems;
		public ScrollRectController scrollRectController;

		public void UpdateTotalCoins()
		{
			JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
			// Without a player the coin text keeps its previous value.
			if (jalvariaApplication.player == null)
			{
				return;
			}
			totalCoinsText.text = jalvariaApplication.player.coins.ToString();
		}

		void OnEnable()
		{
			UpdateTotalCoins();
			shownItem.gameObject.SetActive(false);
			itemName.gameObject.SetActive(false);
			itemDescription.gameObject.SetActive(false);
			buyButton.SetActive(false);
			// item keeps the last selection across enables, so the ticket search runs only while
			// nothing is selected. The loop does not break, so if several ticket entries exist,
			// the last one wins.
			if (item == null)
			{
				foreach (GameObject buyableItem in buyableItems)
				{
					if (buyableItem.GetComponent<BuyableItemScript>().itemType == Items.Ticket)
					{
						item = buyableItem;
					}
				}
			}
			if (item != null)
			{
				ItemSelected(item,true);
			}
		}

		void Update()
		{
			// preselectedItem holds a type. It matches an entry whose boostType equals it, or the
			// ticket entry when it is typeof(Ticket). If nothing matches, it stays set and is
			// checked again every frame.
			if (BuyableItemScript.preselectedItem != null)
			{
				foreach (GameObject buyableItem in buyableItems)
				{
					if (buyableItem.GetComponent<BuyableItemScript>().boostType == BuyableItemScript.preselectedItem)
					{
						ItemSelected(buyableItem,true);
						BuyableItemScript.preselectedItem = null;
						break;
					}
					else if (buyableItem.GetComponent<BuyableItemScript>().itemType == Items.Ticket && typeof(Ticket) == BuyableItemScript.preselectedItem)
					{
						ItemSelected(buyableItem,true);
						BuyableItemScript.preselectedItem = null;
						break;
					}
				}
			}
		}
		public void ItemSelected(GameObject item,bool updateScrollRectPosition)
		{
			if (updateScrollRectPosition)
			{
				scrollRectController.SetItemToFocusTo(item);
			}
			// Turning the entry's Toggle on keeps the list highlight in step when the selection
			// comes from code rather than a tap.
			Toggle tg = item.GetComponent<Toggle>();
			if (tg != null)
			{
				tg.isOn = true;
			}

			shownItem.gameObject.SetActive(true);
			itemName.gameObject.SetActive(true);
			itemDescription.gameObject.SetActive(true);
			buyButton.SetActive(true);

			this.item = item;
			selectedItem = item.GetComponent<BuyableItemScript>();
			itemName.text = selectedItem.itemName;
			string desc = TextUtils.LoadStringFromId(selectedItem.itemDescription);
			if (selectedItem.itemType != Items.Ticket)
			{
				string durDesc = TextUtils.LoadStringFromId("BoostDurationDescription");
				// Every 'x' in the localized text is replaced, not only a placeholder. For
				// example, "Lasts x minutes" with a duration of 30 gives "Lasts 30 minutes", but
				// any other x in the template would also be replaced.
				durDesc = durDesc.Replace("x", ApplicationHandler.GetJalvariaApplication().boostValues.boostDuration.ToString());
				itemDescription.text = desc + "\n" + durDesc;
			}
			else
			{
				itemDescription.text = desc;
			}
			shownItem.itemType = selectedItem.itemType;
			// Switching shownItem off and on again makes its OnDisable and OnEnable run, with the
			// itemType just assigned.
			shownItem.gameObject.SetActive(false);
			shownItem.gameObject.SetActive(true);

			// Runs after the button was shown above, so a sold-out item hides it again.
			UpdateSoldOut();
			JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
			Button btn = buyButton.GetComponent<Button>();
			// The button stays visible but not interactable when the price exceeds the coins. For
			// example, a price of 50 with 40 coins disables it.
			btn.interactable = shownItem.itemPrize <= jalvariaApplication.player.coins;
		}

		private void UpdateSoldOut()
		{
			// Items with no sold-out marker leave the button as it is.
			if (this.selectedItem.soldOut == null)
			{
				return;
			}
			if (this.selectedItem.soldOut.activeSelf)
			{
				this.buyButton.SetActive(false);
			}
			else
			{
				this.buyButton.SetActive(true);
			}
		}

		public void BuyItem()
		{
			if (buyingInProgress || item == null)
			{
				return;
			}
			if (this.selectedItem.soldOut != null && this.selectedItem.soldOut.activeSelf)
			{
				return;
			}
			JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
			// Too few coins plays the error sound and restarts the flash animation from time 0 on
			// layer 0, without buying.
			if (jalvariaApplication.player.coins < selectedItem.itemPrize)
			{
				GetComponent<SoundSystem>().PlaySoundEffect("wrong");
				NotEnoughMoneyAnimator.Play(Animator.StringToHash("FlashText"), 0, 0.0f);
				return;
			}
			GetComponent<SoundSystem>().PlaySoundEffect("cash_register");
			// start the animation
			buyingInProgress = true;
			// The per-frame callback is empty, so the tween only serves as a 0.5 second timer that
			// releases buyingInProgress.
			LeanTween.value(this.gameObject, 0, 1, 0.5f).setOnUpdate(
				(float val) =>
				{
				}
			).setOnComplete(
				() =>
				{
					buyingInProgress = false;
				});

			// Coins are deducted locally before the action is written. There is no confirmation
			// step in this method.
			jalvariaApplication.player.coins -= selectedItem.itemPrize;
			int amount = 0;
			// TryGetValue leaves amount at 0 when the type has no entry yet, so a first purchase
			// shows 1. The value is read before CreateBuyAction recalculates the amounts, which is
			// why 1 is added by hand.
			BuyableItemScript.GetItemAmounts().TryGetValue(selectedItem.itemType.ToString(), out amount);
			amount++;
			selectedItem.amountText.text = amount.ToString();
			selectedItem.PlayBuyAnimation();
			UpdateTotalCoins();
			AnimateCoins(selectedItem.itemPrize);
			CreateBuyAction();
			// Called after CreateBuyAction, so both views read the recalculated amounts.
			selectedItem.UpdateItemInformation();
			shownItem.UpdateItemInformation();
			UpdateSoldOut();

		}

		/// <summary>
		/// Builds the bought item, adds it to the player, refreshes the cached amounts and then
		/// saves the action to disk. createdOn is taken from the action's timestamp after
		/// FillCommonFieldsInAction, so the item and the action carry the same time.
		/// </summary>
		private void CreateBuyAction()
		{
			ItemBoughtAction action = new ItemBoughtAction();
			ActionService.FillCommonFieldsInAction(action);
			Item item_ = CreateItem(selectedItem.itemType);
			item_.auid = ActionUtils.GetUUID();
			item_.createdOn = ActionUtils.ConvertTimeStampToDate(action.timestamp);
			item_.reason = com.jalvaria.core.entities.item.ItemReason.BOUGHT;
			item_.price = selectedItem.itemPrize;
			action.item = item_;
			ItemService.AddItemToPlayer(item_, false);
			BuyableItemScript.CalculateItemAmounts();
			PersistencyService.SaveAbstractAppActionToHardDisk(action);
		}

		/// <summary>
		/// Tickets are only marked as bought. Boost types and diamonds pass through
		/// BoostService.SetInitialGameAmounts and are cast back to their own type. An unknown enum
		/// value logs an error and returns null.
		/// </summary>
		private com.jalvaria.core.entities.item.Item CreateItem(Items itemEnum)
		{
			switch (itemEnum)
			{
				case Items.Ticket:
					Ticket ticket = new Ticket();
					ticket.bought = true;
					return ticket;
				case Items.SwapGameBoost:
					SwapGameBoost swapBoost = new SwapGameBoost();
					swapBoost = (SwapGameBoost)BoostService.SetInitialGameAmounts(swapBoost);
					return swapBoost;
				case Items.SlingShotGameBoost:
					SlingShotGameBoost sshotBoost = new SlingShotGameBoost();
					sshotBoost = (SlingShotGameBoost)BoostService.SetInitialGameAmounts(sshotBoost);
					return sshotBoost;
				case Items.RubberGameBoost:
					RubberGameBoost rubberBoost = new RubberGameBoost();
					rubberBoost = (RubberGameBoost)BoostService.SetInitialGameAmounts(rubberBoost);
					return rubberBoost;
				case Items.OneHandedBanditGameBoost:
					OneHandedBanditGameBoost banditBoost = new OneHandedBanditGameBoost();
					banditBoost = (OneHandedBanditGameBoost)BoostService.SetInitialGameAmounts(banditBoost);
					return banditBoost;
				case Items.MatchMakingMemoryGameBoost:
					MatchMakingMemoryGameBoost memoryBoost = new MatchMakingMemoryGameBoost();
					memoryBoost = (MatchMakingMemoryGameBoost)BoostService.SetInitialGameAmounts(memoryBoost);
					return memoryBoost;
				case Items.FindDifferencesGameBoost:
					FindDifferencesGameBoost findDiffBoost = new FindDifferencesGameBoost();
					findDiffBoost = (FindDifferencesGameBoost)BoostService.SetInitialGameAmounts(findDiffBoost);
					return findDiffBoost;
				case Items.BlockGameBoost:
					BlockGameBoost blockBoost = new BlockGameBoost();
					blockBoost = (BlockGameBoost)BoostService.SetInitialGameAmounts(blockBoost);
					return blockBoost;
				case Items.Diamond:
					Diamond diamond = new Diamond();
					diamond = (Diamond)BoostService.SetInitialGameAmounts(diamond);
					return diamond;
				default:
					Debug.LogError("An error happened at creating an item!");
					return null;
			}
		}


		/// <summary>
		/// Places a "- N" label over the coin total and, over 0.5 seconds, moves it up 0.05 units
		/// per update while fading its alpha from 1 to 0. It then hides the label and restores
		/// alpha 1 for the next purchase.
		/// </summary>
		private void AnimateCoins(int numberOfCoins)
		{
			totalCoinsAnimatedText.SetActive(true);
			totalCoinsAnimatedText.GetComponent<Text>().text = "- " + numberOfCoins.ToString();
			totalCoinsAnimatedText.GetComponent<RectTransform>().transform.position = totalCoinsText.GetComponent<RectTransform>().transform.position;
			LeanTween.value(this.gameObject, 1, 0, 0.5f).setOnUpdate(
				(float val) =>
				{
					this.totalCoinsAnimatedText.GetComponent<RectTransform>().transform.Translate(new Vector3(0, 0.05f, 0));
					this.totalCoinsAnimatedText.GetComponent<Text>().canvasRenderer.SetAlpha(val);
				}
			).setOnComplete(
				() =>
				{
					this.totalCoinsAnimatedText.SetActive(false);
					this.totalCoinsAnimatedText.GetComponent<Text>().canvasRenderer.SetAlpha(1);
				});
		}
	}
