/*
 * Downloads a list of media URLs into a local directory and returns their local paths once every
 * entry is ready. Any file already cached under a hash of its URL is reused. DownloadMedia sets up
 * the per-URL arrays, fills cached entries at once, and starts a GetMedia coroutine on a tagged
 * host object for each remaining URL. Each coroutine saves its file, marks its slot finished and
 * calls CheckIfFinished. The paths reach the listener in the same order as the input URLs.
 */
using System;
using System.Collections;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.Events;
using Object = System.Object;

namespace Assets.MeldeBex.Task
{
    class MediaLoaderTask
    {
        private static Logger logger = new Logger(typeof(MediaLoaderTask));
        /// <summary>
        /// Used with the shared counter field. Because every URL of one instance shares that
        /// counter, only the first failure in the whole task restarts without asking; later
        /// failures show the retry dialogue.
        /// </summary>
        private const int MAXIMUMTRYSBEFORERETRY = 1;

        /// <summary>
        /// Index i in this array matches slot i of isVideo, encodedImageUrls, mediaPaths and
        /// isFinished.
        /// </summary>
        private string[] mediaUrls;
        /// <summary>
        /// Stays null when the task is built by the two shorter constructors; GetMedia then saves
        /// every download as an image.
        /// </summary>
        private bool[] isVideo;
        private string[] encodedImageUrls;
        private string directory;
        private string[] mediaPaths;
        private Action<string[]> onSuccessListener;

        private bool[] isFinished;
        /// <summary>
        /// Never reset, so it counts failed downloads for the whole instance, not per URL.
        /// </summary>
        private int counter = 0;
        private bool performRetry;


        public MediaLoaderTask(string[] mediaUrls, string directory, bool[] isVideo, bool performRetry)
        {
            this.mediaUrls = mediaUrls;
            this.isVideo = isVideo;
            this.directory = directory;
            this.performRetry = performRetry;
        }

        /// <summary>
        /// Leaves isVideo null, so every URL is handled as an image.
        /// </summary>
        public MediaLoaderTask(string[] mediaUrls, string directory, bool performRetry)
        {
            this.mediaUrls = mediaUrls;
            this.directory = directory;
            this.performRetry = performRetry;
        }

        /// <summary>
        /// Wraps the single URL in a one-element array; the listener still receives an array
        /// holding one path.
        /// </summary>
        public MediaLoaderTask(string mediaUrl, string directory, bool performRetry) : this(new string[] {mediaUrl},
            directory, performRetry)
        {
        }

        /// <summary>
        /// Allocates the arrays that GetMedia and CheckIfFinished write to, so it must run before
        /// any download coroutine. Calling it again replaces them. With an empty URL array no slot
        /// is ever marked and the listener is never called. If every file is cached, the listener
        /// runs before this method returns.
        /// </summary>
        public void DownloadMedia(Action<string[]> onSuccessListener)
        {
            this.onSuccessListener = onSuccessListener;
            mediaPaths = new string[mediaUrls.Length];
            isFinished = new bool[mediaUrls.Length];
            encodedImageUrls = new string[mediaUrls.Length];

            for (int i = 0; i < mediaUrls.Length; i++)
            {
                logger.Debug("mediaUrl " + mediaUrls[i]);
                encodedImageUrls[i] = HashUtils.HashString(mediaUrls[i]);
                logger.Debug("encodedImageUrl " + encodedImageUrls[i]);

                // For a cache hit the slot is completed at once. CheckIfFinished runs after each
                // hit but fires only when no slot is left unfinished.
                if (FileUtils.CheckForExistingFile(encodedImageUrls[i], directory))
                {
                    logger.Debug("file existed and didn't seem corrupted, nothing to do ");
                    mediaPaths[i] = FileUtils.GetPathFromFile(encodedImageUrls[i], directory);
                    isFinished[i] = true;
                    CheckIfFinished();
                }
                else
                {
                    logger.Debug("file was corrupted or didn't exist, download it");
                    // This class is not a MonoBehaviour, so the component on the object tagged
                    // ImmortalMonobehaviour hosts the coroutine. FindGameObjectWithTag returns
                    // null when no active object carries that tag.
                    GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>()
                        .GetMonoBehaviour().StartCoroutine(GetMedia(i, encodedImageUrls[i]));
                }
            }
        }

        /// <summary>
        /// Receives the hashed name as a parameter. The video branch appends .mp4 to this local
        /// copy only, leaving encodedImageUrls unchanged.
        /// </summary>
        private IEnumerator GetMedia(int position, string encodedImageUrl)
        {
            WWW www = new WWW(mediaUrls[position]);

            logger.Debug("downloading image " + mediaUrls[position]);
            // yield return 0 resumes on the next frame, so progress is polled and logged once per
            // frame as a percentage; a progress of 0.42 is logged as 42.
            while (!www.isDone)
            {
                logger.Debug("downloading progress " + www.progress*100);
                yield return 0;
            }

            if (www.error != null)
            {
                // With performRetry false the error is dropped: the slot stays unfinished and the
                // listener is not called.
                if (performRetry)
                {
                    // With the limit at 1, the first failure finds counter 0 < 1, raises it to 1
                    // and starts a fresh coroutine with a new WWW while this one ends. Every later
                    // failure goes to the dialogue branch.
                    if (counter < MAXIMUMTRYSBEFORERETRY)
                    {
                        logger.Debug("error while downloading!");
                        counter++;
                        GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>()
                            .GetMonoBehaviour().StartCoroutine(GetMedia(position, encodedImageUrl));
                    }
                    else
                    {
                        logger.Debug("error while downloading, showing retry");
                        DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.RetryDialogue);
                        // Pressing OK hides the dialogue and restarts this position. The dialogue
                        // can return if that attempt fails too, because counter stays at its
                        // limit.
                        UnityAction action = delegate
                        {
                            logger.Debug("retry!");
                            DisplayFullscreenDialogues.HideFullScreenDialogue();
                            GameObject.FindGameObjectWithTag("ImmortalMonobehaviour")
                                .GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour()
                                .StartCoroutine(GetMedia(position, encodedImageUrl));
                        };
                        DisplayFullscreenDialogues.AddOkButtonAction(action);
                    }
                }
            }
            else
            {
                logger.Debug("download of" + mediaUrls[position] + " finished");
                if (isVideo != null && isVideo[position])
                {
                    logger.Debug("download was a video " + mediaUrls[position]);
                    logger.Debug("saving bytes to directory " + directory);
                    // Video bytes are written raw under the hash plus .mp4, and the stored path is
                    // resolved from that same name.
                    encodedImageUrl += ".mp4";
                    FileUtils.SaveBytesToFile(www.bytes, encodedImageUrl, directory);
                }
                else
                {
                    logger.Debug("download was an image " + mediaUrls[position] + " " + www.texture.width);
                    // Images are saved from the texture WWW decoded, under the bare hash.
                    FileUtils.SaveTextureToFile(www.texture, encodedImageUrl, directory);
                }

                mediaPaths[position] = FileUtils.GetPathFromFile(encodedImageUrl, directory);
                isFinished[position] = true;
                CheckIfFinished();
            }
        }

        /// <summary>
        /// Scans every slot on each call. The listener is invoked only when no slot is false, and
        /// it receives mediaPaths in input order.
        /// </summary>
        private void CheckIfFinished()
        {
            bool allFinished = true;
            foreach (bool fini in isFinished)
            {
                if (!fini)
                {
                    allFinished = false;
                }
            }
            if (allFinished)
            {
                foreach (String mediaPath in mediaPaths)
                {
                    logger.Debug("mediaPath for successListener: " + mediaPath);
                }
                onSuccessListener(mediaPaths);
            }
        }
    }
}
