/*
 * Turns a finished game into one persisted EvaluateGameAction. The action carries the game result,
 * the boosts spent during play and, unless the game was canceled, the loot, which is also added to
 * the player's items and shown on the debrief screen. All nested actions are given the
 * evaluation's timestamp so they line up with it. For quest games, the score is then added to the
 * matching quest's progress as a fraction of that quest's configured maximum points, capped at 1.
 */
using Assets.AppEntities;
using Assets.MeldeBex.Games;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Task;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.quest;
using System.Collections.Generic;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Utils;
using com.adjust.sdk;
using com.jalvaria.core.entities.item;
using System;

namespace Assets.MeldeBex.Services
{
    class GameEvaluationService
    {
        private static readonly Logger logger = new Logger(typeof(GameEvaluationService));

        /// <summary>
        /// Expects appGame to hold the PlaySpResponse stored when the game was fetched. spendBoosts
        /// are the records built with BoostService.AddSpendBoostToList during play.
        /// </summary>
        public static void EvaluateGame(AppGame appGame, List<BoostSpentAction> spendBoosts)
        {
            EvaluateGameAction evaluateGameAction = new EvaluateGameAction();

            evaluateGameAction.gameResult = appGame.playSpResponse.gameResult;
            logger.Debug("setting gameId to: " + appGame.playSpResponse.game.id);
            evaluateGameAction.gameId = appGame.playSpResponse.game.id;

            ActionService.FillCommonFieldsInAction(evaluateGameAction);

            // Each spent-boost record gets the evaluation's timestamp instead of its own, so all
            // records in this evaluation share one time.
            foreach (BoostSpentAction spendBoost in spendBoosts)
            {
                spendBoost.timestamp = evaluateGameAction.timestamp;
            }
            evaluateGameAction.spentBoosts = spendBoosts;

            //dont calculate debrief if game has been canceled
            if (!appGame.playSpResponse.gameResult.canceled)
            {
                //calculate playDebrief and put retrieved items into playersItemList
                List<DebriefItem> gainDebrief = LootService.CalculateLootDebrief(appGame.playSpResponse.game,
                    appGame.playSpResponse.gameResult.score);

                //show the debrief to the user
                DebriefScreenLoader.SetLoot(gainDebrief);

                // Each looted item is given to the player and recorded as its own action linked to
                // the game result id. Its timestamp is set after FillCommonFieldsInAction so it
                // matches the evaluation rather than the moment of filling.
                List<ItemLootedAction> itemLootedActions = new List<ItemLootedAction>();
                foreach (DebriefItem debriefItem in gainDebrief)
                {
                    ItemService.AddItemToPlayer(debriefItem.item, false);

                    var itemLootedAction = new ItemLootedAction();
                    itemLootedAction.item = debriefItem.item;
                    itemLootedAction.gameResultId = appGame.playSpResponse.gameResult.id;

                    ActionService.FillCommonFieldsInAction(itemLootedAction);
                    itemLootedAction.timestamp = evaluateGameAction.timestamp;

                    itemLootedActions.Add(itemLootedAction);
                }

                evaluateGameAction.lootedItems = itemLootedActions;
                
                // The analytics event with the configured token is sent only for games that were
                // not canceled.
                AdjustEvent adjustEvent = new AdjustEvent(Config.androidAppGamePlayedEventToken);
                Adjust.trackEvent(adjustEvent);
            }

            // The action is saved for canceled games as well, just without loot.
            PersistencyService.SaveAbstractAppActionToHardDisk(evaluateGameAction);

            if (appGame.questType != null)
            {
                System.Type questType = null;
                double maximumPointsInQuest = 0;
                // Picks the quest class and its configured maximum points for the quest type the
                // game was played in.
                switch (appGame.questType)
                {
                    case QuestType.ForestQuest:
                        questType = typeof(ForestQuest);
                        maximumPointsInQuest = ApplicationHandler.GetJalvariaApplication().questValues.forestMaxPoints;
                        break;
                    case QuestType.FunparkQuest:
                        questType = typeof(FunparkQuest);
                        maximumPointsInQuest = ApplicationHandler.GetJalvariaApplication().questValues.funparkMaxPoints;
                        break;
                    case QuestType.LakeQuest:
                        questType = typeof(LakeQuest);
                        maximumPointsInQuest = ApplicationHandler.GetJalvariaApplication().questValues.lakeMaxPoints;
                        break;
                    case QuestType.MountainQuest:
                        questType = typeof(MountainQuest);
                        maximumPointsInQuest = ApplicationHandler.GetJalvariaApplication().questValues.mountainMaxPoints;
                        break;
                    case QuestType.StreetQuest:
                        questType = typeof(StreetQuest);
                        maximumPointsInQuest = ApplicationHandler.GetJalvariaApplication().questValues.streetMaxPoints;
                        break;
                }

                logger.Debug("maximumPointsInQuest: " + maximumPointsInQuest);
                foreach (Quest quest in ApplicationHandler.GetJalvariaApplication().quests)
                {
                    if (questType.Equals(quest.GetType()))
                    {
                        // The score becomes a fraction of the quest's maximum. For example, a
                        // score of 250 with a maximum of 1000 adds 0.25 to the progress.
                        var increaseAmount = (appGame.playSpResponse.gameResult.score / maximumPointsInQuest);
                        quest.progress += increaseAmount;

                        // rounds to 7 decimals
                        const double PRECISION = 10000000;
                        // Rounding happens before the cap, so a progress of 1.00000004 first
                        // rounds to 1.0 and then passes the check unchanged.
                        quest.progress = System.Math.Round(quest.progress * PRECISION) / PRECISION;

                        logger.Debug("setting questprogress to: " + quest.progress);
                        // Progress never stays above 1, even when the scores from several games
                        // add up to more than the maximum.
                        if (quest.progress > 1)
                            quest.progress = 1;
                    }
                }
            }
        }
    }
}
