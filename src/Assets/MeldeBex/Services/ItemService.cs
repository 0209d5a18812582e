/*
 * Sorts an item received for the player into the application's collections, and maps any item to a
 * sprite and a display name. AddItemToPlayer gets the application object from ApplicationHandler.
 * It tests the item's exact runtime type and adds the item to the matching boost, diamond or
 * ticket list, or adds its coins to the player. The isStartResponse flag changes how diamonds and
 * coin bags are handled. GetSpriteForItem and GetNameOfItem only read the item and pass the work
 * on to BoostService, Unity Resources and TextUtils.
 */
using Assets.MeldeBex.Utils;
using System;
using com.jalvaria.core.entities.item.boost;
using UnityEngine;

namespace Assets.MeldeBex.Services
{
    class ItemService
    {
        public ItemService() { }
         

        /// <summary>
        /// The automatic flag is checked before any type test, so an automatic boost of any type,
        /// diamonds included, goes to activeBoosts and never to its own type list. Type tests use
        /// exact GetType equality, so a subclass of a listed type matches none of them. An item
        /// that is not a boost, ticket or coin bag changes nothing and logs nothing.
        /// </summary>
        public static void AddItemToPlayer(com.jalvaria.core.entities.item.Item item, Boolean isStartResponse)
        {
            Assets.MeldeBex.Application.JalvariaApplication jalvariaApplication = Application.ApplicationHandler.GetJalvariaApplication();

            if (item is Boost)
            {
                if (((Boost)(item)).automatic)
                {
                    jalvariaApplication.activeBoosts.Add((Boost)item);
                }
                else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.SwapGameBoost)))
                {
                    jalvariaApplication.swapGameBoosts.Add((com.jalvaria.core.entities.item.boost.SwapGameBoost)item);
                }
                else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.FindDifferencesGameBoost)))
                {
                    jalvariaApplication.findDifferencesGameBoosts.Add((com.jalvaria.core.entities.item.boost.FindDifferencesGameBoost)item);
                }
                else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.BlockGameBoost)))
                {
                    jalvariaApplication.blockGameBoosts.Add((com.jalvaria.core.entities.item.boost.BlockGameBoost)item);
                }
                else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.OneHandedBanditGameBoost)))
                {
                    jalvariaApplication.oneHandedBanditGameBoosts.Add((com.jalvaria.core.entities.item.boost.OneHandedBanditGameBoost)item);
                }
                else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.SlingShotGameBoost)))
                {
                    jalvariaApplication.slingShotGameBoosts.Add((com.jalvaria.core.entities.item.boost.SlingShotGameBoost)item);
                }
                else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.RubberGameBoost)))
                {
                    jalvariaApplication.rubberGameBoosts.Add((com.jalvaria.core.entities.item.boost.RubberGameBoost)item);
                }
                else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.MatchMakingMemoryGameBoost)))
                {
                    jalvariaApplication.matchMakingMemoryGameBoosts.Add((com.jalvaria.core.entities.item.boost.MatchMakingMemoryGameBoost)item);
                }
                else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.Diamond)))
                {
                    // A diamond from a start response is stored in diamonds as it is, with no
                    // amount setup and no activation.
                    if (isStartResponse)
                    {
                        jalvariaApplication.diamonds.Add((com.jalvaria.core.entities.item.boost.Diamond)item);
                    }
                    else
                    {
                        Diamond diamond = (com.jalvaria.core.entities.item.boost.Diamond)item;
                        // Outside a start response the diamond first gets its initial game
                        // amounts. It is activated only when no Diamond is in activeBoosts yet:
                        // with one already active, the new one waits in diamonds; with none, it
                        // joins activeBoosts and is flagged automatic.
                        BoostService.SetInitialGameAmounts(diamond);

                        bool hasDiamondActive = false;
                        foreach (Boost boost in jalvariaApplication.activeBoosts)
                        {
                            if (boost is com.jalvaria.core.entities.item.boost.Diamond)
                            {
                                hasDiamondActive = true;
                                break;
                            }
                        }
                        if (hasDiamondActive)
                        {
                            jalvariaApplication.diamonds.Add(diamond);
                        }
                        else
                        {
                            jalvariaApplication.activeBoosts.Add(diamond);
                            // Once flagged, a later call with this same object would take the
                            // automatic branch at the top and go to activeBoosts.
                            diamond.automatic = true;
                        }
                    }
                }
                else
                {
                    // Reached by a non-automatic boost whose exact type is none of those above;
                    // the item is logged and not stored anywhere.
                    Debug.Log("ERROR: Boost type not implemented!!!");
                }
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.Ticket)))
            {
                com.jalvaria.core.entities.item.Ticket ticket = (com.jalvaria.core.entities.item.Ticket)item;
                // The bought flag alone picks the list. lootedTickets.Count is the count
                // LootService uses to shrink ticket odds, so only unbought tickets lower future
                // ticket chances.
                if (ticket.bought)
                {
                    jalvariaApplication.boughtTickets.Add(ticket);
                }
                else
                {
                    jalvariaApplication.lootedTickets.Add(ticket);
                }
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.CoinBag)) && !isStartResponse)
            {
                // The bag's value is added to the current total, not assigned.
                jalvariaApplication.player.coins += ((com.jalvaria.core.entities.item.CoinBag)item).coins;
            }
        }

        /// <summary>
        /// Boosts of every type, automatic or not, take their sprite from BoostService by runtime
        /// type. Tickets use the bg_ticket resource, and coin bags share the Coin resource with any
        /// unmatched type, so every branch loads a resource. Resources.Load yields null when no
        /// asset has that name.
        /// </summary>
        public static Sprite GetSpriteForItem(com.jalvaria.core.entities.item.Item item){

            if (item is Boost)
            {
                return BoostService.GetBoostSprite(item.GetType(), true);
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.Ticket)))
            {
                return Resources.Load<Sprite>("bg_ticket");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.CoinBag)))
            {
                return Resources.Load<Sprite>("Coin");
            }
            else 
            {
                return Resources.Load<Sprite>("Coin");
            }
        }

        /// <summary>
        /// Maps the exact runtime type to a text id for TextUtils. There is no Boost check here,
        /// unlike in GetSpriteForItem, so a boost type not listed falls to the error branch.
        /// </summary>
        public static String GetNameOfItem(com.jalvaria.core.entities.item.Item item)
        {
            if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.SwapGameBoost)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("ShadySwap");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.FindDifferencesGameBoost)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("HiddenFault");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.BlockGameBoost)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("FrozenTrail");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.OneHandedBanditGameBoost)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("LoopySpin");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.SlingShotGameBoost)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("TrickyToss");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.RubberGameBoost)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("SteamyGlass");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.MatchMakingMemoryGameBoost)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("SmokyMind");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.boost.Diamond)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("Diamond");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.Ticket)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("Ticket");
            }
            else if (item.GetType().Equals(typeof(com.jalvaria.core.entities.item.CoinBag)))
            {
                return Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("CoinBag");
            }
            else
            {
                // An unmatched type is logged and gets the error text back as its name instead of
                // an exception, so callers always receive a string.
                Debug.Log("ERROR: Boost type not implemented!!!");
                return "ERROR: Boost type not implemented!!!";
            }
        }

    }



}
