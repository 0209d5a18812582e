/*
 * Pauses or resumes a running integration by setting the time scale to 0 or 1 and hiding or
 * showing the rotating diamond image, and loads a game's integration scene additively.
 */
using Assets.AppEntities;
using Assets.MeldeBex.Request;
using UnityEngine;
using com.jalvaria.core.entities.game;
using UnityEngine.UI;

namespace Assets.MeldeBex.Games
{
    public class IntegrationController : MonoBehaviour
    {
        private static Logger logger = new Logger(typeof(IntegrationController));

        public Image rotatingDiamond;

        internal void PauseOrContinueGameIntegration(bool pauseNotContinue)
        {

            if (pauseNotContinue)
            {
                rotatingDiamond.enabled = false;

                Time.timeScale = 0;
            }
            else
            {
                rotatingDiamond.enabled = true;

                Time.timeScale = 1;
            }
        }

        internal void LoadIntegration(GameType gameType)
        {
            // The scene name is the game type's name plus "Integration"; a name not in the build
            // only logs a warning.
            string scene = gameType.ToString() + "Integration";
            if (UnityEngine.Application.CanStreamedLevelBeLoaded(scene))
            {
                UnityEngine.Application.LoadLevelAdditiveAsync(gameType.ToString() + "Integration");
                // After the load starts, the isNavigatingAway flag on the object tagged
                // ImmortalMonobehaviour is cleared.
                GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().isNavigatingAway = false;
            }
            else
            {
                logger.Warn(scene + " does not exist!");
            }
        }
    }
}
