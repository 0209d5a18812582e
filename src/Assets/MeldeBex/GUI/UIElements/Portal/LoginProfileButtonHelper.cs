using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Request;

using Services = Assets.MeldeBex.Services;

namespace Assets.MeldeBex.GUI.UIElements.Portal
{
    /// <summary>
    /// Helper class used by the login/profile button. Used to change the login/profile button based on whether the user has logged into the app.
    /// </summary>
    class LoginProfileButtonHelper : MonoBehaviour
    {

        void OnEnable()
        {
            UpdateProfilePicture();
        }


        /// <summary>
        /// Anonymous players see the default button. Other players have their icon loaded and shown
        /// in place of the button image.
        /// </summary>
        public void UpdateProfilePicture()
        {
            JalvariaApplication app = ApplicationHandler.GetJalvariaApplication();

            if (app.player.anonymous)
            {
                //If the application is anonymous didn't get photo from Facebook, we named all the ProfilePicture buttons again to make sure all of the profile pictures and buttons are correct.

                GameObject profileImage = GameObject.FindGameObjectWithTag("ProfileImage");

                //For those phones that does not have Facebook Sdk. will not detect this profilePicture
                if (profileImage != null)
                {
                    GameObject.FindGameObjectWithTag("ProfileImage").GetComponent<Image>().enabled = false;
                    GameObject.FindGameObjectWithTag("ProfileImageCircle").GetComponent<Image>().enabled = false;
                    
                    GetComponent<Image>().enabled = true;
                }

                return;
            }

            //If you get photo from Facebook

            Action<Texture2D> action = (texture) =>
            {

                // The texture arrives asynchronously, so the object is looked up again in case it
                // no longer exists.
                if (GameObject.FindGameObjectWithTag("ProfileImage") != null)
                {
                    GameObject.FindGameObjectWithTag("ProfileImage").GetComponent<Image>().enabled = true;
                    GameObject.FindGameObjectWithTag("ProfileImageCircle").GetComponent<Image>().enabled = true;
                    var newSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);

                    GameObject.FindGameObjectWithTag("ProfileImage").GetComponent<Image>().overrideSprite = newSprite;
                    GetComponent<Image>().enabled = false;
                }
            };

            Services.MediaService.GetImage(
                GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour(), app.player.iconUrl, action); 
        }

        /// <summary>
        /// From the Lottery scene, this first scrolls to Portal. It then opens login for anonymous
        /// players or the profile otherwise, unless a full-screen panel is already showing.
        /// </summary>
        public void GoToProfileOrLogin()
        {
            ScrollingManager scroller = GameObject.FindGameObjectWithTag("ScrollingManager").GetComponent<ScrollingManager>();
            
            if (scroller.activeSwipingScene == SwipingScenes.Lottery)
            {
                scroller.ScrollToScene(SwipingScenes.Portal);
            }

            if(CanvasManager.GetIsFullScreenDialogueActive())
            {
                return;
            }
            GameObject canvasMgr = GameObject.FindGameObjectWithTag("CanvasManager");
            canvasMgr.GetComponent<SoundSystem>().PlaySoundEffect("button");

            if (!CanvasManager.isCurrentPanelFullscreen) {

                if (ApplicationHandler.GetJalvariaApplication().player.anonymous)
                {

                    CanvasManager.ChangeUIPanel(FullScreenPanels.RegistrationLogin);
                }
                else
                {

                    CanvasManager.ChangeUIPanel(FullScreenPanels.Profile);
                }

            }

        }


    }
}
