/*
 * Controls the single collectible easter egg stored on the shared application object.
 * CheckForEastereggs compares the player's last find time against a cooldown given in minutes. It
 * deletes a current egg while that cooldown runs and creates a new egg once it has passed or if
 * the player never found one. Scenes ask GetEasterEggForScene whether the egg belongs to them.
 * FoundEasteregg grants the item, records an action, shows the treasure dialogue, clears the egg
 * and stamps the find time, which restarts the cooldown. Every state change is followed by saving
 * the application to disk.
 */
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.item;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.MeldeBex.Services
{
    class EasterEggService
    {
        private static readonly Logger logger = new Logger(typeof(EasterEggService));


        public static void CheckForEastereggs()
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();

            if (application.currentEasteregg != null)
            {
                // The cooldown is given in minutes and turned into milliseconds; for example, a
                // cooldown of 60 gives 3,600,000. An existing egg is deleted while the last find
                // is later than now minus that span, that is, still inside the cooldown.
                if (application.player.lastEastereggOn.HasValue && 
                    ActionUtils.UnixTimestampFromDateTime(application.player.lastEastereggOn) > ActionUtils.GetCurrentTimeStampSinceUnixInMillis() - (application.easterEggValues.cooldown * 1000 * 60))
                {
                    DeleteEasteregg();
                    logger.Debug("EasterEgg will be deleted");
                }
            }
            else
            {
                logger.Debug("DATE MINUS COOLDOWN: " + (ActionUtils.GetCurrentTimeStampSinceUnixInMillis() - (application.easterEggValues.cooldown * 1000 * 60)));
                if(application.player.lastEastereggOn.HasValue)
                    logger.Debug("SAVED DATE: " + ActionUtils.UnixTimestampFromDateTime(application.player.lastEastereggOn));
                // With no current egg, a new one is created if the player never found one or if
                // the last find is earlier than now minus the cooldown. When the two values are
                // exactly equal, nothing is created on this call.
                if (!application.player.lastEastereggOn.HasValue)
                {
                    CreateNewEasteregg();
                }
                else if (ActionUtils.UnixTimestampFromDateTime(application.player.lastEastereggOn) < ActionUtils.GetCurrentTimeStampSinceUnixInMillis() - (application.easterEggValues.cooldown * 1000 * 60))
                {
                    CreateNewEasteregg();
                }
            }
        }

        /// <summary>
        /// Returns the egg only to the scene it is attached to, so every other scene gets null and
        /// shows no egg.
        /// </summary>
        public static EasterEgg GetEasterEggForScene(SwipingScenes scene)
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
            if (application.currentEasteregg != null && application.currentEasteregg.attachedScene == scene)
            {
                return application.currentEasteregg;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Removes the egg's scene object found by tag as well as the stored egg, then saves so the
        /// removal survives a restart.
        /// </summary>
        public static void DeleteEasteregg()
        {
            UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("EasterEgg"));
            ApplicationHandler.GetJalvariaApplication().currentEasteregg = null;
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();
        }

        /// <summary>
        /// Initialize sets the new egg up before it is stored, and it is saved at once so the same
        /// egg is restored on the next start.
        /// </summary>
        public static void CreateNewEasteregg()
        {
            EasterEgg egg = new EasterEgg();
            egg.Initialize();
            ApplicationHandler.GetJalvariaApplication().currentEasteregg = egg;
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();
        }

        /// <summary>
        /// The item is added to the player first, then recorded as an ItemFoundAction on disk, then
        /// handed to QuestService so the treasure dialogue can show it. Clearing the egg and
        /// setting lastEastereggOn to the local current time restarts the cooldown that
        /// CheckForEastereggs tests.
        /// </summary>
        public static void FoundEasteregg(EasterEgg easterEgg)
        {
            Item item = easterEgg.item;

            ItemService.AddItemToPlayer(item, false);

            ItemFoundAction itemFoundAction = new ItemFoundAction();
            ActionService.FillCommonFieldsInAction(itemFoundAction);
            itemFoundAction.item = item;
            PersistencyService.SaveAbstractAppActionToHardDisk(itemFoundAction);

            QuestService.SetWonTreasures(new List<Item> { easterEgg.item });

            DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.TreasureGainedDialogue);

            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
            application.currentEasteregg = null;
            application.player.lastEastereggOn = DateTime.Now;
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();
        }
    }
}
