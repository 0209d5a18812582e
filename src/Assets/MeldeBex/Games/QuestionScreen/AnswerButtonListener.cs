/*
 * Drives one answer button on the question screen. QuestionLogic gives it its text and answer
 * through setButtonListener. A tap reports the answer index, taken from the first character of the
 * object's name. After half a second the tapped button turns green for answer 0 or red for any
 * other. Two seconds after that it asks QuestionLogic to go on to the debrief.
 */
using UnityEngine;

using UnityEngine.UI;
using Assets.MeldeBex.Services;
using Assets.AppEntities;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.QuestionScreen
{
    public class AnswerButtonListener : MonoBehaviour
    {
        private static Logger logger = new Logger(typeof(AnswerButtonListener));

        private QuestionLogic questionLogic;

        private Image buttonImage;
        private Sprite normalSprite;
        private Sprite redSprite;
        private Sprite greenSprite;

        private com.jalvaria.core.entities.game.QuestionAnswer questionAnswer;

        /// <summary>
        /// Mirrors Button.interactable through SetActive. ButtonTapped ignores taps while this is
        /// false, even if the click event still arrives.
        /// </summary>
        private bool isActive = true;

        public void setButtonListener(QuestionLogic questionLogic, string text, com.jalvaria.core.entities.game.QuestionAnswer questionAnswer)
        {
            this.questionAnswer = questionAnswer;
            this.questionLogic = questionLogic;
            // The label is the first Text found in the button's children.
            GetComponentsInChildren<Text>()[0].text = text;

            buttonImage = GetComponent<Image>();
        }

        /// <summary>
        /// Uses buttonImage, so setButtonListener must have run first. Each sprite is loaded from
        /// Resources on first use and then cached in its field.
        /// </summary>
        public void Reset()
        {
            if (normalSprite == null)
            {
                normalSprite = Resources.Load<Sprite>("Answer_Button_9_Slice");
            }
            buttonImage.sprite = normalSprite;
        }

        public void SetActive(bool isActive)
        {
            GetComponent<Button>().interactable = isActive;
            this.isActive = isActive;
        }

        private void SetRedButton()
        {
            if (redSprite == null)
            {
                redSprite = Resources.Load<Sprite>("Answer_Block_Red_9_Slice");
            }
            buttonImage.sprite = redSprite;
        }

        private void SetGreenButton()
        {
            if (greenSprite == null)
            {
                greenSprite = Resources.Load<Sprite>("Answer_Block_Red_9_Slice");
            }
            buttonImage.sprite = Resources.Load<Sprite>("Answer_Block_Green_9_Slice");
        }

        public void ButtonTapped()
        {
            if (isActive == true)
            {
                MeasureGameAndBrandDuration.StopGameDuration();

                // QuestionLogic deactivates every button inside this call, so a second tap on any
                // button is ignored.
                questionLogic.QuestionWasAnswered(name.ToCharArray()[0], questionAnswer);

                StartCounterToTurnColor();
            }

        }

        private void StartCounterToTurnColor()
        {
            StartCoroutine(Timer.Start(0.5f, () =>
             {
                 // Only the tapped button recolors; button "0" carries the correct answer, as
                 // QuestionLogic assigns it.
                 if (name.ToCharArray()[0] == '0')
                 {
                     SetGreenButton();
                 }
                 else
                 {
                     SetRedButton();
                 }
                 // The debrief starts 2.5 seconds after the tap in total.
                 StartCoroutine(Timer.Start(2, () => { questionLogic.ReadyToGoToDebrief(); }));
             }));

        }

    }
}
