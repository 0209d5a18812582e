/*
 * When enabled, counts the application's rewards that are tickets given with reason GIFT and shows
 * the localized message for that count, if one exists.
 */
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.entities.item;
using UnityEngine;
using UnityEngine.UI;

public class TicketGiftedDialogueScript : MonoBehaviour
{
    void OnEnable()
    {
        var application = ApplicationHandler.GetJalvariaApplication();

        if (application.rewards != null && application.rewards.Count != 0)
        {
            var giftedIndex = 0;
            var giftedNumber = 0;

            var rewardCount = application.rewards.Count;
            // giftedIndex advances on both branches, so it always matches i and each reward is
            // visited once.
            for (var i = 0; i < rewardCount; i++)
            {
                var reward = application.rewards[giftedIndex];

                if (reward is Ticket && reward.reason == ItemReason.GIFT)
                {
                    giftedIndex++;
                    giftedNumber++;
                }
                else
                {
                    giftedIndex++;
                }
            }

            // Counts above 11 share the last message: 14 gifted tickets load TicketGifted_11, and
            // zero loads TicketGifted_0.
            if (giftedNumber > 11)
            {
                giftedNumber = 11;
            }

            var stringId = "TicketGifted_" + giftedNumber;
            var newText = TextUtils.LoadStringFromId(stringId);
           
            // A null or empty string leaves the Text as it was.
            if (newText != null && newText.Length != 0)
            {
                GetComponent<Text>().text = newText;
            }
        }
    }
}
