/*
 * Shows the player's won prizes one at a time, with left and right buttons cycling through them.
 * Start builds every description up front and downloads all prize images through MediaLoaderTask.
 * The returned file paths are then turned into sprites one after another, each load starting in
 * the previous load's callback. index selects the shown prize and textureIndex the next path to
 * load, and the shown entry is refreshed as soon as its own sprite exists.
 */
using System.Collections.Generic;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Task;
using com.jalvaria.core.dto.app;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.WinDialogue
{
    class WinPopupScript : MonoBehaviour
    {
        public Image prizeImage;
        public Text prizeDescription;
        public Button navigateToLeftButton;
        public Button navigateToRightButton;
        private int index;
        private int amountOfWonPrizes;
        private List<WonPrize> wonPrizes;
        private Sprite[] prizeImages;
        private string[] prizeDescriptions;

        static Logger logger = new Logger(typeof(WinPopupScript));

        void Start()
        {
            logger.Debug("Start");

            wonPrizes = ApplicationHandler.GetJalvariaApplication().wonPrizes;

            amountOfWonPrizes = wonPrizes.Count;

            logger.Debug("amountOfWonPrizes " + amountOfWonPrizes);

            // With exactly one prize there is nothing to cycle to, so both arrows are hidden.
            if (amountOfWonPrizes == 1)
            {
                navigateToLeftButton.gameObject.SetActive(false);
                navigateToRightButton.gameObject.SetActive(false);
            }
            
            var urls = new string[amountOfWonPrizes];

            prizeImages = new Sprite[amountOfWonPrizes];
            prizeDescriptions = new string[amountOfWonPrizes];

            for (var i = 0; i < amountOfWonPrizes; i++)
            {
                var wonPrize = wonPrizes[i];

                urls[i] = wonPrize.prizeInfo.imageUrl;

                // Each description is "1 x " followed by company, prize type and prize name,
                // separated by spaces.
                prizeDescriptions[i] = "1 x " + wonPrize.prizeInfo.company + " " + wonPrize.prize.type + " " +
                                       wonPrize.prizeInfo.name;
            }

            var mediaLoaderTask = new MediaLoaderTask(urls, "prizes", false);
            
            mediaLoaderTask.DownloadMedia(imagePaths =>
            {
                logger.Debug("finished loading images");

                _imagePaths = imagePaths;
                CreateSprite();
            });
        }

        private string[] _imagePaths;
        private int textureIndex;

        /// <summary>
        /// Recurses until the last path; prizes whose textures have not arrived yet still have a
        /// null entry in prizeImages.
        /// </summary>
        void CreateSprite()
        {
            Utils.FileUtils.LoadTextureFromFile(_imagePaths[textureIndex], texture =>
            {
                // Uses the whole texture with a centred pivot and 100 pixels per unit.
                prizeImages[textureIndex] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);

                // The shown prize's sprite is shown as soon as it exists rather than after every
                // prize has loaded.
                if (textureIndex == index)
                {
                    SelectPrizeWithIndex();
                }

                if (textureIndex < _imagePaths.Length - 1)
                {
                    textureIndex++;
                    CreateSprite();
                }
            });
        }

        /// <summary>
        /// Before the sprite for index has loaded, overrideSprite is set to null, so the Image
        /// shows its own sprite while the description already appears.
        /// </summary>
        public void SelectPrizeWithIndex()
        {
            prizeImage.overrideSprite = prizeImages[index];
            prizeDescription.text = prizeDescriptions[index];
        }

        public void LeftClick()
        {
            index--;
            // Dirty Modulo fix
            index = index + wonPrizes.Count;
            index = (index%wonPrizes.Count);

            logger.Debug("switching to " + index);

            PlayButtonSound();
            SelectPrizeWithIndex();
        }

        public void RightClick()
        {
            index++;
            // Wraps past the last prize: with 3 prizes, index 2 becomes 3 and then 0.
            index = (index%wonPrizes.Count);

            logger.Debug("switching to " + index);

            PlayButtonSound();
            SelectPrizeWithIndex();
        }

        void PlayButtonSound()
        {
            GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<SoundSystem>().PlaySoundEffect("button");
        }
    }
}
