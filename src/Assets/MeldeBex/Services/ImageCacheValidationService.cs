/*
 * Deletes files in the pictures folder under the persistent data path whose last write time is
 * more than 30 whole days old. If the folder doesn't exist, nothing is done.
 */
using System;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Services
{
    class ImageCacheValidationService
    {
        private static readonly Logger logger = new Logger(typeof(ImageCacheValidationService));

        // CACHE OF IMAGES: 30 DAYS
        static int maxAgeInDays = 30;

        /// <summary>
        /// cleans pictures that are too old
        /// </summary>
        public static void CheckPictureCache()
        {
            if (System.IO.Directory.Exists(UnityEngine.Application.persistentDataPath + "/pictures"))
            {
                string[] filePaths = System.IO.Directory.GetFiles(UnityEngine.Application.persistentDataPath+"/pictures");

                DateTime now = DateTime.Now;
                logger.Debug("now " + now);
                for (int i = 0; i < filePaths.Length; i++)
                {
                    DateTime lastModified = System.IO.File.GetLastWriteTime(filePaths[i]);
                    logger.Debug("lastModified " + lastModified);
                    TimeSpan timeSpan = now - lastModified;
                    // The cast to int drops the fraction of a day. For example, a file 30.9 days
                    // old counts as 30 and is kept, because only values above maxAgeInDays are
                    // deleted, so deletion starts at 31 full days.
                    int daysOld = (int)timeSpan.TotalDays;
                    logger.Debug("daysOld " + daysOld);
                    if (daysOld > maxAgeInDays)
                    {
                        System.IO.File.Delete(filePaths[i]);
                        logger.Debug("deleted file because it was too old");
                    }
                }
            }
        }
    }
}
