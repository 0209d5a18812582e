/*
 * Lets the player page through monster pictures on the settings screen. OnEnable rebuilds the list
 * each time from four fixed resource names plus one per quest, taking the quest's active monster
 * once its final treasure is found and its inactive monster otherwise. LeftClick and RightClick
 * move a wrapping index, and SelectNewMonster shows the sprite and localized name for it. The
 * index is not reset on enable, so the previous choice is kept.
 */
using System.Collections.Generic;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.Settings
{
	class SettingsMonsterController : MonoBehaviour
	{
		Image monsterImage;
		public Text monsterName;
		int counter;
		List<string> availableMonsters = new List<string>();
		[SerializeField]
		private static Logger logger = new Logger(typeof(SettingsMonsterController));

		void OnEnable()
		{
			// The Image on this same object is the one whose sprite gets replaced.
			monsterImage = gameObject.GetComponent<Image>();
			availableMonsters = new List<string>();
			availableMonsters.Add("waga_winni");
			availableMonsters.Add("waga_nerd");
			availableMonsters.Add("waga_lotterymaster");
			availableMonsters.Add("waga_shopowner");
			var quests = ApplicationHandler.GetJalvariaApplication().quests;
			for (var i = 0; i < quests.Count; i++)
			{
				if (quests[i].finalTreasureFound)
				{
					availableMonsters.Add(Services.QuestService.GetMonsterOfQuest(quests[i]));
				}
				else
				{
					availableMonsters.Add(Services.QuestService.GetInActiveMonsterOfQuest(quests[i]));
				}
			}
			SelectNewMonster();
		}
		public void LeftClick()
		{
			counter--;
			// Adding the count before the modulo keeps the index non-negative, because C# % keeps
			// the sign of the dividend: with 6 monsters, 0 becomes -1, then 5, and 5 % 6 is 5.
			counter += availableMonsters.Count;
			counter = counter % availableMonsters.Count;
			SelectNewMonster();
			PlayButtonSound();
		}

		public void RightClick()
		{
			counter++;
			counter = counter % availableMonsters.Count;
			SelectNewMonster();
			PlayButtonSound();
		}

		void SelectNewMonster()
		{
			logger.Debug("switching to " + availableMonsters[counter]);
			// The same string serves as the resource path for the sprite and as the text id for
			// the name below.
			monsterImage.overrideSprite = Resources.Load<Sprite>(availableMonsters[counter]);
			monsterName.text = Assets.MeldeBex.Utils.TextUtils.LoadStringFromId(availableMonsters[counter]);
		}

		void PlayButtonSound()
		{
			GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<SoundSystem>().PlaySoundEffect("button");
		}
	}
}
