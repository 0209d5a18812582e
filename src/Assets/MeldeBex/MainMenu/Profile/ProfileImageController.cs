namespace Assets.MeldeBex.MainMenu.Profile
{
    using System;

    using Assets.MeldeBex.Application;
    using Assets.MeldeBex.Services;


    using UnityEngine;
    using Logger = global::Logger;
    using UnityEngine.UI;

    /// <summary>
    /// This class is used to manage the profile images of every profile 
    /// that is shown in our application.
    /// </summary>
    public class ProfileImageController : MonoBehaviour
    {
        private static Logger logger = new Logger(typeof(ProfileImageController));

        /// <summary>
        /// Loads the image component before trying to update them to a specified player.
        /// </summary>
        void Awake()
        {
            // Awake runs before OnEnable, so the image is cached before UpdateImage uses it.
            this.image = this.GetComponent<Image>();
        }
        
        void OnEnable()
        {
            // The flag starts true, so every enable fetches the icon again.
            if (this.wasImageUpdated) { this.UpdateImage(); }
        }

        /// <summary>
        /// Change the Sprite of a gameobject to a given texture
        /// </summary>
        /// <param name="texture">the profile texture that needs to be shown to him/her</param>
        internal void UpdateImageToProfile(Texture2D texture)
        {
            Sprite newImage = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), this.pivot);
            this.image.overrideSprite = newImage;
        }

        /// <summary>
        /// This method updates the profile image of the profile.
        /// </summary>
        internal void UpdateImage()
        {
            // Looked up on first use only and reused on later enables.
            if (application == null)
            {
                application = ApplicationHandler.GetJalvariaApplication();
            }

            Action<Texture2D> callBackIconUrl = (texture) =>
                {
                    logger.Debug("loaded profile image!");
                    // Covers the whole texture, centred, at 100 pixels per unit; a 256x256 icon
                    // becomes a 2.56x2.56 unit sprite.
                    Sprite newImage = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), this.pivot, 100f);
                    // overrideSprite is shown in place of the Image's own sprite without replacing
                    // it.
                    this.image.overrideSprite = newImage;
                };

            MediaService.GetImage(this, application.player.iconUrl, callBackIconUrl);
        }

        Image image;
        JalvariaApplication application;
        bool wasImageUpdated = true;

        Vector2 pivot = new Vector2(0.5f, 0.5f);
    }
}
