/*
 * Places a treasure marker along a quest progress bar and grants that treasure once the bar's fill
 * reaches it. Init, run from Start, reads the bar position, the loot list and the quest class from
 * the application's quest values for the chosen quest and treasure. It then reads the saved found
 * flag and moves the marker to its spot. Update polls the fill every frame and calls getBooster,
 * which grants the items once, saves one ItemFoundAction per item to disk, sets the quest's found
 * flag and plays the fade animation. The final treasure also opens the quest-complete screen and
 * hands off to the progress bar's finished UI.
 */
using System;
using System.Collections.Generic;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.find;
using com.jalvaria.core.entities.quest;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.MeldeBex.GUI.Quest
{
    class ProgressBoostScript : MonoBehaviour
    {
        /// <summary>
        /// Inspector choice of quest; together with treasures it selects which quest values Init
        /// reads.
        /// </summary>
        public QuestType questType;

        public Image progressBar;

        /// <summary>
        /// Which of the three treasures this marker stands for: FIRST, SECOND or FINAL.
        /// </summary>
        public Treasures treasures;

        /// <summary>
        /// Bar fill fraction, from 0 to 1, at which the marker sits and the treasure is granted;
        /// FINAL uses 1, so it only triggers on a full bar.
        /// </summary>
        private float progressPosition = 0f;

        /// <summary>
        /// Items handed out by getBooster, the same list Init takes from the quest values.
        /// </summary>
        private List<com.jalvaria.core.entities.item.Item> lootTreasure;

        /// <summary>
        /// One-shot guard for getBooster; Init also presets it from the saved found flag, so a
        /// treasure found in an earlier session is not granted again.
        /// </summary>
        private bool boosterWasActivated = false;

        /// <summary>
        /// Runtime class of the quest this marker belongs to; quests in the application list are
        /// matched by exact type, so a subclass would not match.
        /// </summary>
        private Type type;
        /// <summary>
        /// Becomes true once the treasure has been granted; until then OnDisable leaves the object
        /// alive so it can be shown again.
        /// </summary>
        private bool readyToDestroyThisGameObject;

        private static Logger logger = new Logger(typeof(ProgressBoostScript));

        void Start()
        {
            readyToDestroyThisGameObject = false;
            Init();
        }

        void Update()
        {
            // Polled every frame, so a tween that crosses the marker triggers it as soon as the
            // fill passes progressPosition. After the grant this check stays true, but getBooster
            // returns at once.
            if (progressBar.fillAmount >= progressPosition)
            {
                getBooster();
            }
        }

        /// <summary>
        /// Hiding the marker before its treasure is granted, for example when its panel closes,
        /// keeps it; after the grant any disable removes it for good.
        /// </summary>
        void OnDisable()
        {
            if (readyToDestroyThisGameObject)
            {
                GameObject.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Items are added and actions saved first, then the in-memory quest flag is set, which
        /// CheckIfBoosterWasReceived reads on the next Init.
        /// </summary>
        void getBooster()
        {
            if (boosterWasActivated == true)
            {
                return;
            }
            boosterWasActivated = true;

            string questId = null;

            // The last matching quest wins; with no match questId stays null and the actions are
            // saved without one.
            foreach (com.jalvaria.core.entities.quest.Quest quest in ApplicationHandler.GetJalvariaApplication().quests)
            {
                if (quest.GetType().Equals(type))
                {
                    questId = quest.id;
                }
            }
            List<AbstractAppAction> actionsToBeSaved = new List<AbstractAppAction>();
            // Time and date are read once, so every item of one grant carries the same timestamp
            // and creation date.
            long timestamp = ActionUtils.GetCurrentTimeStampSinceUnixInMillis();
            DateTime currentDate = ActionUtils.GetCurrentDate();
            foreach (var lootItem in lootTreasure)
            {
                // The item is passed to ItemService before its creation date, id, reason, price
                // and find reason below are set on it.
                ItemService.AddItemToPlayer(lootItem, false);

                var action = new ItemFoundAction();
                ActionService.FillCommonFieldsInAction(action);
                action.timestamp = timestamp;
                action.item = lootItem;
                lootItem.createdOn = currentDate;
                lootItem.auid = ActionUtils.GetUUID();
                lootItem.reason = ItemReason.FOUND;
                lootItem.price = 0;
                action.questId = questId;
                actionsToBeSaved.Add(action);

                // Only the three listed values set a find reason; any other value leaves
                // findReason as it was.
                switch (treasures)
                {
                    case Treasures.FIRST:
                        lootItem.findReason = FindReason.QUEST_TREASURE_1;
                        break;

                    case Treasures.SECOND:
                        lootItem.findReason = FindReason.QUEST_TREASURE_2;
                        break;

                    case Treasures.FINAL:
                        lootItem.findReason = FindReason.QUEST_TREASURE_FINAL;
                        break;
                }
            }
            // One write for the whole batch; an empty loot list still writes an empty list, and
            // the quest is still marked below.
            PersistencyService.SaveAbstractAppActionsToHardDisk(actionsToBeSaved);

            // Same exact-type match as above; the found flag for this treasure is set on each
            // matching quest.
            foreach (com.jalvaria.core.entities.quest.Quest quest in ApplicationHandler.GetJalvariaApplication().quests)
            {
                if (quest.GetType().Equals(type))
                {
                    switch (treasures)
                    {
                        case Treasures.FIRST:
                            quest.firstTreasureFound = true;
                            break;

                        case Treasures.SECOND:
                            quest.secondTreasureFound = true;
                            break;

                        case Treasures.FINAL:
                            quest.finalTreasureFound = true;
                            // Only the final treasure opens the completion screen, and it does so
                            // before this method finishes.
                            this.ShowQuestFinishedScreen();
                            break;
                    }
                }
            }

            // For the final treasure, the call above has already deactivated the marker through
            // ShowFinishedUI, so that OnDisable ran while this flag was still false.
            readyToDestroyThisGameObject = true;

            // The animator state is played by the hash of its name ScaleAndFade.
            this.GetComponent<Animator>().Play(Animator.StringToHash("ScaleAndFade"));
        }
        /// <summary>
        /// Stores the loot as the won treasures and shows the treasure dialogue only for markers
        /// below 0.98 on the bar. A first treasure at 0.5 shows it here. The final treasure, at 1,
        /// is left out, because its dialogue follows the quest-complete tap.
        /// </summary>
        public void CreateTreasureWonAnimation()
        {
            QuestService.SetWonTreasures(lootTreasure);
            if (progressPosition < 0.98f)
            {
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.TreasureGainedDialogue);
            }
        }

        /// <summary>
        /// Restores boosterWasActivated from the saved flag for this treasure on the matching
        /// quest, so it depends on the type Init sets. A treasure already found has its Image
        /// hidden; the object stays, and Update keeps polling, but getBooster returns at once.
        /// </summary>
        private void CheckIfBoosterWasReceived()
        {
            foreach (com.jalvaria.core.entities.quest.Quest quest in ApplicationHandler.GetJalvariaApplication().quests)
            {
                if (quest.GetType().Equals(type))
                {
                    switch (treasures)
                    {
                        case Treasures.FIRST:
                            boosterWasActivated = quest.firstTreasureFound;
                            break;

                        case Treasures.SECOND:
                            boosterWasActivated = quest.secondTreasureFound;
                            break;

                        case Treasures.FINAL:
                            logger.Debug("final treasure found? " + quest.finalTreasureFound);
                            boosterWasActivated = quest.finalTreasureFound;
                            break;
                    }
                }
            }

            if (boosterWasActivated && gameObject.GetComponent<Image>() != null)
            {
                gameObject.GetComponent<Image>().enabled = false;
            }
        }

        /// <summary>
        /// Called from Start; being public, it can be run again after questType or treasures
        /// change.
        /// </summary>
        public void Init()
        {
            // Each quest type has its own position and loot fields for the first and second
            // treasures; the final treasure always sits at 1, and only its loot and type vary. A
            // questType outside the five cases leaves position, loot and type unchanged.
            switch (treasures)
            {
                case Treasures.FIRST:
                    switch (questType)
                    {
                        case QuestType.ForestQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.forestFirstTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.forestFirstTreasure;
                            type = typeof(ForestQuest);
                            break;

                        case QuestType.FunparkQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.funparkFirstTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.funparkFirstTreasure;
                            type = typeof(FunparkQuest);
                            break;

                        case QuestType.LakeQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.lakeFirstTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.lakeFirstTreasure;
                            type = typeof(LakeQuest);
                            break;

                        case QuestType.MountainQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.mountainFirstTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.mountainFirstTreasure;
                            type = typeof(MountainQuest);
                            break;

                        case QuestType.StreetQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.streetFirstTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.streetFirstTreasure;
                            type = typeof(StreetQuest);
                            break;
                    }
                    break;

                case Treasures.SECOND:
                    switch (questType)
                    {
                        case QuestType.ForestQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.forestSecondTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.forestSecondTreasure;
                            type = typeof(ForestQuest);
                            break;

                        case QuestType.FunparkQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.funparkSecondTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.funparkSecondTreasure;
                            type = typeof(FunparkQuest);
                            break;

                        case QuestType.LakeQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.lakeSecondTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.lakeSecondTreasure;
                            type = typeof(LakeQuest);
                            break;

                        case QuestType.MountainQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.mountainSecondTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.mountainSecondTreasure;
                            type = typeof(MountainQuest);
                            break;

                        case QuestType.StreetQuest:
                            progressPosition = ApplicationHandler.GetJalvariaApplication().questValues.streetSecondTreasurePoints;
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.streetSecondTreasure;
                            type = typeof(StreetQuest);
                            break;
                    }
                    break;

                case Treasures.FINAL:
                    progressPosition = 1f;
                    switch (questType)
                    {
                        case QuestType.ForestQuest:
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.forestFinalTreasure;
                            type = typeof(ForestQuest);
                            break;

                        case QuestType.FunparkQuest:
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.funparkFinalTreasure;
                            type = typeof(FunparkQuest);
                            break;

                        case QuestType.LakeQuest:
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.lakeFinalTreasure;
                            type = typeof(LakeQuest);
                            break;

                        case QuestType.MountainQuest:
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.mountainFinalTreasure;
                            type = typeof(MountainQuest);
                            break;

                        case QuestType.StreetQuest:
                            lootTreasure = ApplicationHandler.GetJalvariaApplication().questValues.streetFinalTreasure;
                            type = typeof(StreetQuest);
                            break;
                    }
                    break;
            }

            // Must follow the switch, because it matches quests by the type just set. The marker's
            // x below treats the bar's centre as 0: on a bar 400 wide, position 0.25 gives 0.25 ×
            // 400 − 200 = −100, and a final treasure at 1 lands on the right edge at 200.
            CheckIfBoosterWasReceived();

            //position boost image to its task on the progressbar
            this.transform.localPosition = new Vector3(
                progressPosition * progressBar.rectTransform.sizeDelta.x -
                progressBar.rectTransform.sizeDelta.x / 2,
                this.transform.localPosition.y);
        }

        /// <summary>
        /// Stores the quest type first, because QuestCompleteDialogueController reads it in
        /// OnEnable, and the final treasure, which its tap shows: the finished UI disables this
        /// marker before its animation could do so.
        /// </summary>
        public void ShowQuestFinishedScreen()
        {
            QuestService.lastCompletedQuestType = questType;
            QuestService.SetWonTreasures(lootTreasure);
            GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(FullScreenPanels.QuestCompleteDialogue);
            // ShowFinishedUI deactivates the object holding QuestProgressBarScript, found on this
            // object or above it, and so deactivates this marker as well; a second call returns at
            // once.
            this.gameObject.GetComponentInParent<QuestProgressBarScript>().ShowFinishedUI();
        }
    }
}
