/*
 * Opens a web address from DebriefScreenLoader when this sprite is clicked, after playing a button
 * sound, but only if no object is tagged "Tutorial" and the canvas manager reports no active
 * full-screen dialogue. Each frame it checks the screen size and, when it changes, rescales and
 * repositions itself for portrait or landscape.
 */
using System.Linq;
using UnityEngine;

namespace Assets.MeldeBex.Debrief
{
    internal class WebSiteButton: MonoBehaviour
    {
        /// <summary>
        /// Set in Start and read by the landscape branch of Update.
        /// </summary>
        SpriteRenderer spriteRenderer;

        private static Logger logger = new Logger(typeof(WebSiteButton));

        void Start()
        {

            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        public void WebsiteButtonWasPressed()
        {
            CanvasManager canvasManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();
            if (canvasManager.GetActiveFullScreenDialogueObject() == null)
            {
                GameObject.Find("LandscapeCanvas").GetComponent<SoundSystem>().PlaySoundEffect("button");

                //find the url from the lookupdictionary and open it
                UnityEngine.Application.OpenURL(DebriefScreenLoader.GetWebAddress());
            }
        }

        void OnMouseUp()
        {
            GameObject tutorialObject = GameObject.FindGameObjectWithTag("Tutorial");
            if (tutorialObject == null)
            {
                WebsiteButtonWasPressed();
            }
        }

        /// <summary>
        /// Starting at -10 guarantees a mismatch on the first Update, so the button is always laid
        /// out once.
        /// </summary>
        private int width = -10;
        private int height = -10;

        void Update()
        {
            // this resizing technique is very convoluted, we should probably take the time to clean it up

            if (width != Screen.width || height!= Screen.height)
            {
                width = Screen.width;
                height = Screen.height;
                if (width < height)
                {
                    // Example: 1080x1920 portrait gives restrictHeight = 1.7777778*1080/1920 =
                    // 1.0, so scale = 0.78.
                    float restrictHeight = 1.7777778f * width / height;
                    float scale = 0.7802607f / restrictHeight;

                    transform.localScale = new Vector3(scale, scale, scale);

                    transform.position = new Vector3(0, -1.62f, -1f);
                }
                else
                {
                    // orthographicSize times the aspect ratio is half the camera's visible width,
                    // so dividing by the sprite width scales the sprite to that half-width.
                    float scaleX = Camera.main.orthographicSize * Screen.width / Screen.height / (spriteRenderer.sprite.bounds.size.x);
                    transform.localScale = new Vector3(scaleX, scaleX, scaleX);
                    float x = Camera.main.orthographicSize * Screen.width / Screen.height / 2;
                    transform.position = new Vector3(x, 0.65f, -1);
                }
            }
        }
    }
}
