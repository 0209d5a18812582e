/*
 * Manages the tiles on one quest map. On Awake it scales the parent, resolves the quest from the
 * swiping scene and registers this map with that scene's SwipingSceneManager. It then finds or
 * creates the QuestActor stored in the application data, applies its game types and active flags,
 * and picks a random layout. On enable it rerolls this quest's games after one was played and
 * saves the result, unless the Quest2 tutorial case applies. In that case only a single BlockGame
 * tile is shown, and its play button stays locked until a boost is activated.
 */
using System.Collections.Generic;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.GUI.Quest;
using com.jalvaria.core.entities.quest;
using com.jalvaria.core.entities.game;
using UnityEngine;
using Utils;
using com.jalvaria.core.entities.principal.player;
using Assets.MeldeBex.Services;
using com.jalvaria.core.entities.item.boost;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.TutorialManager;

namespace Assets.MeldeBex.GameSelection
{
    internal class GameContainerMasterMaps : GameContainerMaster
    {
        /// <summary>
        /// Set in AnotherAwake from the swiping scene; GetQuestType wraps it as nullable but
        /// returns this value unchanged.
        /// </summary>
        private QuestType questType;
        public SwipingScenes swipingScene;

        /// <summary>
        /// Four layout rows with three positions each; the column index is the tile index, so the
        /// three columns match the three tiles.
        /// </summary>
        private static readonly Vector2[,] possibleGameContainerPositions = new Vector2[,]
        {
            {new Vector2(-1.35f, 0f), new Vector2(0.63f, 1.71f), new Vector2(1.35f, -1.07f)},
            {new Vector2(-0.51f, -1.72f), new Vector2(-0.98f, 1.71f), new Vector2(1.35f, -0.17f)},
            {new Vector2(-1.11f, -1.72f), new Vector2(-0.08f, 1.71f), new Vector2(1.35f, -0.64f)},
            {new Vector2(-1.42f, 0f), new Vector2(0.63f, -1.74f), new Vector2(1.35f, 1.33f)}
        };

        internal QuestType? GetQuestType()
        {
            return questType;
        }

        protected override void AnotherAwake()
        {
            // The parent container is scaled by a fixed factor each time this map wakes.
            transform.parent.localScale = new Vector3(1.703091f, 1.703091f, 1.703091f);

            questType = QuestService.GetQuestType(swipingScene);

			JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
			
			// Make the Quest Map known to the SwipingSceneManager
			SwipingSceneManager swipingSceneManager = null;
			// Registers this map object as the questMap of the manager for this scene.
			GameObject.FindWithTag("ScrollingManager").GetComponent<ScrollingManager>().swipingSceneManagers.TryGetValue(swipingScene, out swipingSceneManager);
			swipingSceneManager.questMap = gameObject;
			
			// Make the QuestActor known/create it
            QuestActor questActor;
            // On the first visit to a quest a new actor is created and saved at once, so later
            // sessions reuse the same actor and show the same games.
            if (!jalvariaApplication.subGamesInQuests.ContainsKey(questType))
            {
                questActor = new QuestActor();
                questActor.SetQuestType(questType);
                jalvariaApplication.subGamesInQuests.Add(questType, questActor);
                ApplicationHandler.SaveJalvariaApplicationToHardDisk();
            }
            else
            {
                questActor = jalvariaApplication.subGamesInQuests[questType];
            }
			
            SetGameTypes(questActor);
            UpdateGameContainerPositions();
        }

        private void UpdateGameContainerPositions()
        {
            // The row is picked at random with bounds 0 and 3; each tile then takes the position
            // in its own column of that row.
            int gameContainersLineNumber = MathUtils.RandomInt(0, possibleGameContainerPositions.GetLength(0) - 1);
            for (int gameContainerActorsNumber = 0; gameContainerActorsNumber < gameContainerActors.Length; gameContainerActorsNumber++)
            {
                gameContainerActors[gameContainerActorsNumber].transform.localPosition = possibleGameContainerPositions[gameContainersLineNumber, gameContainerActorsNumber];
            }
        }

        protected override void AnotherOnEnable()
        {
            // Re-enabling the map lifts the button lock set when a Maps tile opened the shop.
            GameContainerActor.allowedToUseButtons = true;
            Dictionary<QuestType, QuestActor> subgamesInQuests = ApplicationHandler.GetJalvariaApplication().subGamesInQuests;

            // Only this map's quest is acted on. CheckForTutorial is evaluated before the played
            // check, so the tutorial override runs even when no game was played. A reroll clears
            // the played flag and saves, so the new set persists until another game is played.
            foreach (KeyValuePair<QuestType, QuestActor> keyValuePair in subgamesInQuests)
            {
                QuestActor questActor = keyValuePair.Value;
                if (questActor.GetQuestType().Equals(questType)
                    && !CheckForTutorial(questActor)
                    && questActor.GetGameWasPlayed())
                {
                    questActor.RandomizeGameTypes();
                    SetGameTypes(questActor);
                    questActor.SetGameWasPlayed(false);
                    ApplicationHandler.SaveJalvariaApplicationToHardDisk();
                }
            }
        }

        /// <summary>
        /// The actor's arrays are indexed by tile index and must be at least as long as
        /// gameContainerActors. Inactive tiles keep their previous type. All tiles are then
        /// refreshed.
        /// </summary>
        private void SetGameTypes(QuestActor questActor)
        {
            GameType[] gameTypes = questActor.GetGameTypes();
            bool[] isGameContainerActorActive = questActor.GetIsGameContainerActorActive();
            for (int gameContainerActorCounter = 0; gameContainerActorCounter < gameContainerActors.Length; gameContainerActorCounter++)
            {
                bool thisGameContainerActorShouldBeActive = isGameContainerActorActive[gameContainerActorCounter];
                gameContainerActors[gameContainerActorCounter].gameObject.SetActive(thisGameContainerActorShouldBeActive);
                if (thisGameContainerActorShouldBeActive)
                {
                    gameContainerActors[gameContainerActorCounter].SetGameType(gameTypes[gameContainerActorCounter]);
                }
            }
            UpdateGameContainers();
        }

        /// <summary>
        /// Returns true, which blocks the reroll, only when tutorials are shown, Quest1 is
        /// finished, Quest2 is not, at least one block-game boost is owned and this is the
        /// FunparkQuest map. If no BlockGameBoost is among the active boosts, only the third tile
        /// is shown, set to BlockGame, with its PlayButton collider disabled.
        /// GameContainerActorMaps.BoostButtonPressed re-enables that collider, so the player must
        /// activate the boost first.
        /// </summary>
        private bool CheckForTutorial(QuestActor questActor)
        {
            logger.Debug("Checking for tutorial in MAP");
            JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
            PlayerTutorial playerTutorial = jalvariaApplication.playerTutorial;

            if (!Config.HideTutorial() && playerTutorial.quest1Tutorial.finishedOn != null)
            {
                if (playerTutorial.quest2Tutorial.finishedOn == null
                    && jalvariaApplication.blockGameBoosts.Count > 0
                    && questType == QuestType.FunparkQuest)
                {
                    bool containsBlockGameBoost = false;
                    // Sets the flag when any active boost is exactly a BlockGameBoost.
                    foreach (Boost boost in jalvariaApplication.activeBoosts)
                    {
                        if (boost.GetType() == typeof(BlockGameBoost))
                        {
                            containsBlockGameBoost = true;
                        }
                    }

                    if (!containsBlockGameBoost)
                    {
                        // update game containers to contain only block game games
                        logger.Debug("creating tutorial game containers");
                        GameType[] gameTypes = new GameType[3] { GameType.BlockGame, GameType.BlockGame, GameType.BlockGame };
                        bool[] isGameContainerActorActive = new bool[3] { false, false, true };
                        // The forced layout is written to the actor in memory; this method does
                        // not save it to disk.
                        questActor.SetGameTypes(gameTypes, isGameContainerActorActive);
                        gameContainerActors[0].gameObject.SetActive(false);
                        gameContainerActors[1].gameObject.SetActive(false);
                        gameContainerActors[2].gameObject.SetActive(true);
                        gameContainerActors[2].SetGameType(GameType.BlockGame);
                        gameContainerActors[2].transform.FindChild("PlayButton").GetComponent<BoxCollider2D>().enabled = false;
                    }
                    // Every tile is refreshed so the boost buttons match current ownership,
                    // whether or not the layout was forced.
                    foreach (GameContainerActor gameContainerActor in gameContainerActors)
                    {
                        gameContainerActor.UpdateAllElements();
                    }

                    return true;
                }
            }
            return false;
        }
    }
}
