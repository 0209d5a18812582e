/*
 * Collects the media URLs a game needs and hands them to MediaLoaderTask, which calls the caller's
 * callback with an array of strings when done. GetMediaForGame picks the URLs by the game's exact
 * type. GetImage downloads a single URL and turns the first returned string into a texture through
 * FileUtils. Both pass "pictures" to the loader.
 */
using com.jalvaria.core.entities.game;
using System;
using UnityEngine;
using Utils;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Services
{
    class MediaService
    {

 

        public MediaService()
        {
        }

        private static Logger logger = new Logger(typeof(MediaService));

        /// <summary>
        /// FindDifferencesGame sends three URLs: faulty media first, then game media, then banner.
        /// Every other type sends game media and banner. Only SpotGame supplies video flags, which
        /// selects the MediaLoaderTask constructor that takes them; otherwise isVideo stays null
        /// and the constructor without flags is used. The game's targeting, media and banner must
        /// all be set.
        /// </summary>
        public static void GetMediaForGame(Game game, Action<string[]> onSuccess)
        {

            string[] mediaUrls = null;

            bool[] isVideo = null;
            Type type = game.GetType();
            logger.Debug("type is " + type.ToString());
            if (type.Equals(typeof(FindDifferencesGame)))
            {
                logger.Debug("type is FindDifferencesGame!");
                mediaUrls = new string[3];
                mediaUrls[0] = ((FindDifferencesGame)(game)).faultyMedia.mediaUrl;
                mediaUrls[1] = game.gameMediaTargeting.gameMedia.mediaUrl;
                mediaUrls[2] = game.gameMediaTargeting.banner.bannerUrl;
                
            }
            else if (type.Equals(typeof(SpotGame)))
            {
                logger.Debug("type is SpotGame!");
                mediaUrls = new string[2];

                mediaUrls[0] = game.gameMediaTargeting.gameMedia.mediaUrl;

                mediaUrls[1] = game.gameMediaTargeting.banner.bannerUrl;
                // Spot games pass a per-URL video flag: the game media is marked true and the
                // banner false, lined up by index with mediaUrls.
                isVideo    = new Boolean[2];
                isVideo[0] = true;
                isVideo[1] = false;

            }
            else { 
                logger.Debug("type is Game!");
                mediaUrls = new string[2];

                mediaUrls[0] = game.gameMediaTargeting.gameMedia.mediaUrl;

                mediaUrls[1] = game.gameMediaTargeting.banner.bannerUrl;
            }

            if (isVideo == null)
            {
                MediaLoaderTask mediaLoaderTask = new MediaLoaderTask(mediaUrls, "pictures", true);

                mediaLoaderTask.DownloadMedia(onSuccess);
            }
            else
            {
                MediaLoaderTask mediaLoaderTask = new MediaLoaderTask(mediaUrls, "pictures", isVideo, true);

                mediaLoaderTask.DownloadMedia(onSuccess);

            }
            

        }

        /// <summary>
        /// Passes false as the last loader argument, where GetMediaForGame passes true, and reads
        /// only the first entry of the returned array.
        /// </summary>
        public static void GetImage(MonoBehaviour monoBehaviour, string url, Action<Texture2D> onSucces)
        {
            MediaLoaderTask mediaLoaderTask = new MediaLoaderTask(url, "pictures", false);

            mediaLoaderTask.DownloadMedia(delegate(string[] imagePaths)
            {
                FileUtils.LoadTextureFromFile(imagePaths[0], onSucces);
                                   
            });
      
        }

    }

}
