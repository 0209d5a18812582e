/*
 * Static helpers for quests. They derive a quest type from a scene or from a quest object by name,
 * map quest types to fixed monster names and inactive names, and map monster names to colors. They
 * also hold the treasures won and the last completed quest type between calls. Unknown names log
 * "Monster not implemented" and get a fallback instead of throwing.
 */
using System;
using System.Collections.Generic;
using com.jalvaria.core.entities.quest;
using UnityEngine;
using com.jalvaria.core.entities.item;
using Assets.MeldeBex.MainMenu;

namespace Assets.MeldeBex.Services
{
    class QuestService
    {
        public static QuestType lastCompletedQuestType;
        /// <summary>
        /// Holds the list reference as it was given; null until SetWonTreasures runs.
        /// </summary>
        static List<Item> wonTreasures;
        private static Dictionary<String, int> itemSlotList;

        /// <summary>
        /// Appends "Quest" to the scene's enum name and parses it case-insensitively, so a scene
        /// named Lake gives "LakeQuest". A scene with no matching QuestType makes Enum.Parse throw
        /// ArgumentException.
        /// </summary>
        internal static QuestType GetQuestType(SwipingScenes swipingScene)
        {
            string questSceneName = swipingScene.ToString();
            return (QuestType) Enum.Parse(typeof(QuestType),questSceneName+"Quest",true);
        }

        internal static void SetWonTreasures(List<Item> wonTreasures)
        {
            QuestService.wonTreasures = wonTreasures;
        }

        /// <summary>
        /// Components are in Unity's 0–1 range with alpha 1; names not listed get the fallback
        /// color. The names match those returned by GetMonsterOfQuest.
        /// </summary>
        internal static Color GetMonsterColor(string monster)
        {
            switch (monster)
            {
                case ("waga_mother"):
                    return new Color(0.7058824f, 0.10980392f, 0.10980392f, 1);
                case ("waga_child"):
                    return new Color(0.003921569f, 0.25882354f, 0.4392157f, 1);
                case ("waga_romantic"):
                    return new Color(0.16862746f, 0.5176471f, 0.8039216f, 1);
                case ("waga_chuck"):
                    return new Color(0f, 0.5882353f, 0.63529414f, 1);
                case ("waga_donna"):
                    return new Color(0.79607844f, 0f, 0.79607844f, 1);
                default:
                    Debug.Log("Monster not implemented");
                    return new Color(0.49803922f, 0.8627451f, 0.13333334f, 1);
            }
        }

        internal static List<Item> GetWonTreasures()
        {
            return wonTreasures;
        }

        /// <summary>
        /// Keeps the text after the last dot of quest.ToString(), so "a.b.LakeQuest" becomes
        /// "LakeQuest". With no dot, LastIndexOf gives -1 and the whole string is used. Unlike
        /// GetQuestType, this parse is case-sensitive and throws ArgumentException when nothing
        /// matches.
        /// </summary>
        internal static string GetMonsterOfQuest(Quest quest)
        {
            string questFullName = quest.ToString();
            int typeNameStart = questFullName.LastIndexOf(".") + 1;
            questFullName = questFullName.Substring(typeNameStart, questFullName.Length-typeNameStart);
            QuestType questType =(QuestType) Enum.Parse(typeof(QuestType),questFullName);
            return QuestService.GetMonsterOfQuest(questType);
        }

        internal static string GetMonsterOfQuest(QuestType questType)
        {
            switch(questType)
            {
                case QuestType.ForestQuest:
                    return "waga_mother";
                case QuestType.FunparkQuest:
                    return "waga_child";
                case QuestType.LakeQuest:
                    return "waga_romantic";
                case QuestType.MountainQuest:
                    return "waga_chuck";
                case QuestType.StreetQuest:
                    return "waga_donna";
                default:
                    Debug.Log("Monster not implemented");
                    // "waga_winni" has no case in GetMonsterColor, so it gets that method's
                    // fallback color.
                    return "waga_winni";
            }
        }

        /// <summary>
        /// Uses the same name extraction as GetMonsterOfQuest(Quest), then the inactive mapping
        /// below.
        /// </summary>
        internal static string GetInActiveMonsterOfQuest(Quest quest)
        {
            string questFullName = quest.ToString();
            int typeNameStart = questFullName.LastIndexOf(".") + 1;
            questFullName = questFullName.Substring(typeNameStart, questFullName.Length - typeNameStart);
            QuestType questType = (QuestType)Enum.Parse(typeof(QuestType), questFullName);
            return QuestService.GetInActiveMonsterOfQuest(questType);
        }

        internal static string GetInActiveMonsterOfQuest(QuestType questType)
        {
            switch (questType)
            {
                case QuestType.ForestQuest:
                    return "quest_silhouette_forest_waga";
                case QuestType.FunparkQuest:
                    return "quest_silhouette_funpark_waga";
                case QuestType.LakeQuest:
                    return "quest_silhouette_lake_waga";
                case QuestType.MountainQuest:
                    return "quest_silhouette_mountains_waga";
                case QuestType.StreetQuest:
                    return "quest_silhouette_city_waga";
                default:
                    Debug.Log("Monster not implemented");
                    return "waga_winni";
            }
        }
    }
}
