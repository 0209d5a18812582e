/*
 * On start, asks PriorityService for the boost of the priority-A game type and stores it in the
 * static promotedItem, which BuyableItemScript compares against. Shows that boost's sprite, or
 * clears the sprite when no boost is returned.
 */
using System;
using com.jalvaria.core.entities.item.boost;
using com.jalvaria.core.entities.game;
using Assets.MeldeBex.Services;
using UnityEngine;

 public class PromotedItemScript : MonoBehaviour
    {
        public static Type promotedItem = null;

        void Start()
        {
            SpriteRenderer image = GetComponent<SpriteRenderer>();

            promotedItem = PriorityService.GetGameTypeBoostWithPriority(GameTypePriority.A);

            if (promotedItem != null)
            {
                image.sprite = BoostService.GetBoostSprite(promotedItem, true);
            }
            else
            {
                image.sprite = null;
            }
        }
    }
