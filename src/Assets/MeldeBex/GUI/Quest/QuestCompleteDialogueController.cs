/*
 * Shows the monster of the most recently completed quest and closes on the next tap. OnEnable
 * turns QuestService.lastCompletedQuestType into a monster id, which serves as the text key, the
 * colour lookup and the Resources sprite path. On a release, Update re-enables game buttons, plays
 * the button sound, returns to the standard UI and opens the treasure-gained dialogue.
 */
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.GUI.Quest
{
    class QuestCompleteDialogueController : MonoBehaviour
    {
        public Image monsterImage;
        public Text monsterText;

        void OnEnable()
        {
            string monsterNameId = QuestService.GetMonsterOfQuest(QuestService.lastCompletedQuestType);
            monsterText.text = TextUtils.LoadStringFromId(monsterNameId);
            monsterText.color = QuestService.GetMonsterColor(monsterNameId);
            monsterImage.sprite = Resources.Load<Sprite>(monsterNameId);
        }

        void Update()
        {
            // Checked every frame while enabled, so the first mouse or touch release after the
            // dialogue appears closes it.
            if(Input.GetMouseButtonUp(0))
            {
                GameContainerActor.allowedToUseButtons = true;
                GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");
                canvasManager.GetComponent<SoundSystem>().PlaySoundEffect("button");
                CanvasManager.ReturnToStandardUI();
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.TreasureGainedDialogue);
            }
        }
    }
}
