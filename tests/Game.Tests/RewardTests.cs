/*
 * Drives the start-reply reward flow from start to finish. Four rewards are handed to the menu at
 * start, and three full-screen dialogues and the listener are built. The listener's check then
 * shows one dialogue at a time, each OK press opening the next. When the last one closes, the
 * application's reward list is left empty.
 */
using System.Collections.Generic;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.PushNotification;
using com.jalvaria.core.entities.item;
using Server;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    public class RewardTests
    {
        [Fact]
        public void RewardsOfAStartReplyAreShownOneDialogueAfterAnother()
        {
            World.Fresh();
            PlayerStore store = new PlayerStore("http://127.0.0.1/media/");
            List<Item> rewards = new List<Item>
            {
                new Ticket { reason = ItemReason.GIFT },
                new Ticket { reason = ItemReason.EXTRA_DOWNLOADED },
                new CoinBag { coins = 500, reason = ItemReason.JALVARIA2_GIFT },
                new Ticket { reason = ItemReason.GIFT },
            };
            Menu.Start(store, store.NewPlayer(), rewards);
            FullScreenPanels ported = FullScreenPanels.PortedAccountDialogue, thanks = FullScreenPanels.ThanksDownloadPopupDialogue, gifted = FullScreenPanels.TicketGiftedDialogue;
            DialogueCanvas canvas = DialogueCanvas.Build(ported, thanks, gifted);
            GameObject giftedText = new GameObject("Text");
            // The Text and the TicketGiftedDialogueScript share one object under the gifted panel,
            // so the message the script writes can be read back from text.
            giftedText.transform.SetParent(canvas[gifted].transform, false);
            Text text = giftedText.AddComponent<Text>();
            giftedText.AddComponent<TicketGiftedDialogueScript>();
            AppDownloadPushNotificationListener listener = World.Tagged("FullscreenDialogues").AddComponent<AppDownloadPushNotificationListener>();

            // What the start-reply callers do once the reply is applied.
            listener.CheckRewardsInStartCall();
            Assert.True(canvas[ported].activeSelf);
            canvas.OkButton(ported).onClick.Invoke();
            Assert.False(canvas[ported].activeSelf);
            Assert.True(canvas[thanks].activeSelf);
            canvas.OkButton(thanks).onClick.Invoke();
            Assert.True(canvas[gifted].activeSelf);
            // The count of 2 matches the two tickets with reason GIFT in the reply.
            Assert.Equal("Du hast 2 Lose geschenkt bekommen!", text.text);
            canvas.OkButton(gifted).onClick.Invoke();
            // After the last OK all three panels are inactive, so no dialogue reopens.
            Assert.False(canvas[gifted].activeSelf || canvas[thanks].activeSelf || canvas[ported].activeSelf);
            Assert.Empty(ApplicationHandler.GetJalvariaApplication().rewards);
            Assert.Empty(Headless.Errors);
        }
    }
}
