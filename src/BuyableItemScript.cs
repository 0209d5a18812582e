/*
 * Drives one purchasable shop entry: the image, price, owned count and sold-out marker for a
 * ticket, a diamond or one game boost type. Every enable runs Init. Init maps itemType to a boost
 * type or a fixed sprite, rebuilds the static itemAmounts from the application inventory, then
 * calls UpdateItemInformation to refresh the display. itemAmounts is shared by all entries, and
 * each entry recalculates it. Ticket prices grow with each bought ticket, and a boost matching
 * PromotedItemScript's promoted type is recorded in preselectedItem.
 */
using System;
using System.Collections.Generic;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.item;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.TutorialManager;

using Assets.MeldeBex.Application;
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.Services;

using Assets.MeldeBex.MainMenu.Items;
using UnityEngine;
using UnityEngine.UI;

public class BuyableItemScript : MonoBehaviour
{
    private static Logger logger = new Logger(typeof(BuyableItemScript));

    static public Dictionary<string, int> itemAmounts = new Dictionary<string, int>();

    public GameObject soldOut;
    public Text amountText;
    public Text priceText;
    public Image itemImage;
    public Items itemType;
    /// <summary>
    /// Set by Init for boost entries. It stays null for Ticket and Diamond, which skip the
    /// BoostService lookups.
    /// </summary>
    public System.Type boostType = null;
    public int itemPrize;
    public string itemName = null;
    public string itemDescription = null;
    public GameObject background;
    
    /// <summary>
    /// Boost type to preselect; Init sets it when this entry's boost type matches the promoted
    /// item.
    /// </summary>
    public static Type preselectedItem;

    void OnEnable()
    {
        Init();
    }

    public void UpdateItemInformation()
    {

        // Boost entries take their sprite and price from BoostService, overriding the inspector
        // values.
        if(boostType != null)
        {
            itemImage.sprite = BoostService.GetBoostSprite(boostType, true);
            itemPrize = BoostService.GetBoostPrice(boostType);
        }

        int amount = 0;

        // Tickets count looted plus bought ones. Other items read the cache, where TryGetValue
        // leaves the count at 0 for a missing key.
        if (itemType == Items.Ticket)
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
            amount = application.lootedTickets.Count + application.boughtTickets.Count; 
        }
        else
        {
            GetItemAmounts().TryGetValue(itemType.ToString(), out amount);
        }
            
        UpdateSoldOutButton(amount);

        amountText.text = amount.ToString();
        logger.Debug(""+itemPrize);
        if (itemType == Items.Ticket)
        {
            priceText.text = GetPriceForTicket().ToString();
            itemPrize = GetPriceForTicket();
        }
        else
        {
            priceText.text = itemPrize.ToString();
        }
    }

    void UpdateSoldOutButton(int amount)
    {
        // The sold-out marker shows from 10 owned upward: 9 hides it and 10 shows it. Ticket
        // entries never change it.
        if (soldOut != null && itemType != Items.Ticket)
        {
            soldOut.SetActive(amount >= 10);
        }
    }

    public static Dictionary<string, int> GetItemAmounts()
    {
        // Recalculates only while the cache is empty. Once filled, it holds an entry for each
        // Items value, so later calls return the stored counts until CalculateItemAmounts runs
        // again.
        if (itemAmounts.Count == 0)
        {
            CalculateItemAmounts();
            return itemAmounts;
        }
        else
        {
            return itemAmounts;
        }
    }

    public static void CalculateItemAmounts()
    {
        // Cleared first because Dictionary.Add throws on a key that is already present.
        itemAmounts.Clear();

        
        
        JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

        foreach (Items type in Enum.GetValues(typeof(Items)))
        {
            int amount = 0;

            switch (type)
            {
                case Items.BlockGameBoost:
                    amount = application.blockGameBoosts.Count;
                break;

                case Items.FindDifferencesGameBoost:
                    amount = application.findDifferencesGameBoosts.Count;
                break;

                case Items.Diamond:
                    amount = application.diamonds.Count;
                break;

                case Items.MatchMakingMemoryGameBoost:
                    amount = application.matchMakingMemoryGameBoosts.Count;
                break;

                case Items.OneHandedBanditGameBoost:
                    amount = application.oneHandedBanditGameBoosts.Count;
                break;

                case Items.RubberGameBoost:
                    amount = application.rubberGameBoosts.Count;
                break;

                case Items.SlingShotGameBoost:
                    amount = application.slingShotGameBoosts.Count;
                break;

                case Items.SwapGameBoost:
                    amount = application.swapGameBoosts.Count;
                break;

                // The cached ticket count holds bought tickets only, unlike the looted-plus-bought
                // total that UpdateItemInformation shows. Items values without a case are stored
                // as 0.
                case Items.Ticket:
                    amount = application.boughtTickets.Count;
                break;
            }
            
            itemAmounts.Add(type.ToString(), amount);
            logger.Debug(type.ToString() + amount);
        }
    }  

    public void PlayBuyAnimation()
    {
        // Fills this entry's Image from empty to full over half a second, and fills the background
        // the same way when one is assigned.
        LeanTween.value(gameObject, 0f, 1f, 0.5f).setOnUpdate((float val) =>
        {
            gameObject.GetComponent<Image>().fillAmount = val;
        });

        if (background != null)
        {
            LeanTween.value(background, 0f, 1f, 0.5f).setOnUpdate((float val) =>
            {
                background.GetComponent<Image>().fillAmount = val;
            });
        }
        return;
    }

    private int GetPriceForTicket()
    {  
        JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

        double basePrice = application.basePrizes.ticket;
        double boughtTickets = application.boughtTickets.Count;
         
        // The price is the base ticket price times 1.7 for each bought ticket, rounded to the
        // nearest integer; for example, a base of 100 with 2 bought tickets gives 100 × 2.89 =
        // 289. Math.Round rounds an exact .5 to the even neighbour.
        double result = basePrice * System.Math.Pow(1.7, boughtTickets);
        int ceiling = (int) System.Math.Round(result);
        return ceiling;
    }

    public void Init()
    {   
        // Reset so that an entry whose itemType is no longer a boost does not keep the previous
        // boost type.
        boostType = null;

        switch (itemType)
        {
            case Items.Ticket:
                itemImage.sprite = UnityEngine.Resources.Load<Sprite>("bg_ticket");
                itemPrize = GetPriceForTicket();
            break;
             
            case Items.SwapGameBoost:
                boostType = typeof(SwapGameBoost);
            break;
            
            case Items.SlingShotGameBoost:
                boostType = typeof(SlingShotGameBoost);
                break;
            
            case Items.RubberGameBoost:
                boostType = typeof(RubberGameBoost);
                break;
            
            case Items.OneHandedBanditGameBoost:
                boostType = typeof(OneHandedBanditGameBoost);
                break;
            
            case Items.MatchMakingMemoryGameBoost:
                boostType = typeof(MatchMakingMemoryGameBoost);
                break;

            case Items.FindDifferencesGameBoost:
                boostType = typeof(FindDifferencesGameBoost);
                break;
            
            case Items.BlockGameBoost:
                boostType = typeof(BlockGameBoost);
                break;

            case Items.Diamond:
                itemImage.sprite = UnityEngine.Resources.Load<Sprite>("DiamondBoost_active");
                break;
            
            default:
                break;
        }

        // Counts are rebuilt before UpdateItemInformation reads them, so purchases made since the
        // last enable show up.
        CalculateItemAmounts();
        UpdateItemInformation();

        // The null check stops Ticket and Diamond entries, whose boostType is null, from matching
        // when no item is promoted.
        if (PromotedItemScript.promotedItem != null && PromotedItemScript.promotedItem == boostType)
        {
            preselectedItem = boostType;
        }       
        
        if(preselectedItem != null && preselectedItem == boostType)
        {
            preselectedItem = boostType;
        }
    }

    public void ItemSelected()
    {
        GameObject.FindGameObjectWithTag("BoosterDescription").GetComponent<BoostDescriptionScript>().ItemSelected(this.gameObject, false);
    }
}
