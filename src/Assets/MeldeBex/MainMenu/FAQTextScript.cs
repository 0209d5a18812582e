/*
 * Fills the FAQ text from the application's text values on Start. It then sets the scrollbar to
 * value 1 once, on the first frame where it is not already there.
 */
using Assets.MeldeBex.Application;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu
{
    class FAQTextScript : MonoBehaviour
    {

        public Text faqText;

        public Scrollbar scrollBar;

        private bool setScrollBarPosition;

        // Use this for initialization
        void Start()
        {
            string text =  ApplicationHandler.GetJalvariaApplication().textValues.faqs;
            // HTML line breaks become newlines, and the result is written back to textValues, so
            // later Starts find no <br/> and skip the replace.
            if (text.Contains("<br/>"))
            {
                string result = text.Replace("<br/>", "\n");
                ApplicationHandler.GetJalvariaApplication().textValues.faqs = result;
                text = result;
            }

            faqText.text = text;
        }

        // Update is called once per frame
        void Update()
        {
            // Once the value has been forced to 1, checking stops for good. While the bar already
            // sits at 1, the check keeps running every frame.
            if (setScrollBarPosition)
                return;

            if (scrollBar.value != 1)
            {
                scrollBar.value = 1;
               
                setScrollBarPosition = true;
                
            }
        }
    }
}
