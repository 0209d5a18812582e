/*
 * Ends a find-differences round. Start looks up the scene objects and, outside integration mode,
 * starts measuring the game's duration. GameOver hides the Fertig button, marks time as over and,
 * on its first call only, stops the measurement and loads the debrief screen with the evaluated
 * points. EvaluatePoints gets the markers' positions in 0..1 image units, scores them with
 * FindTheDifferenceEvaluateUtils and reports the positions and the count of matches to
 * GameResultHandler.
 */
using UnityEngine;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    public class GameLogic : MonoBehaviour
    {

        public FindTheDifferenceEvaluateUtils findTheDifferenceEvaluateUtils;
        /// <summary>
        /// Set true in Start and false by GameOver.
        /// </summary>
        internal bool isThereTimeLeftInGame;
        private MarkersController markersController;
        private GameObject fertigButton;

        // Use this for initialization
        void Start()
        {
            isAlreadyGoingToDebrief = false;
            isThereTimeLeftInGame = true;
            tweakValuesHereFindDifferencesGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereFindDifferencesGame>();
            markersController = GameObject.Find("MarkersContainer").GetComponent<MarkersController>();
            fertigButton = GameObject.Find("FertigButton");
            if (!tweakValuesHereFindDifferencesGame.isIntegration)
            {
                MeasureGameAndBrandDuration.StartGameDuration();
            }
        }

        private bool isAlreadyGoingToDebrief;
        private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;

        internal void GameOver()
        {
            fertigButton.SetActive(false);
            isThereTimeLeftInGame = false;
            if (!isAlreadyGoingToDebrief)
            {
                // The flag is set before scoring, so a second GameOver, from the timer or the
                // button, skips scoring and loading.
                isAlreadyGoingToDebrief = true;

                // measure game duration
                MeasureGameAndBrandDuration.StopGameDuration();

                // The points are cast to int, and the second debrief argument is always 0.
                DebriefScreenLoader.GoToDebriefScreen((int)EvaluatePoints(), 0);
            }
        }

        internal float EvaluatePoints()
        {
            var selectedPositions = markersController.GetMarkerCoordinatesComparedToAdInZeroToOneCoordinates();
            GameResultHandler gameResultService = GameObject.Find("GameUtilities").GetComponent<GameResultHandler>();
            int points, correctPositions;
            // Points come back clamped to 0..100. They are set to 100 once the found differences
            // reach necessaryDifferences.
            FindTheDifferenceEvaluateUtils.evaluatePoints(selectedPositions, tweakValuesHereFindDifferencesGame, out points, out correctPositions);
            gameResultService.SetPositioningGameAnswer(selectedPositions, correctPositions);

            return points;
        }
    }

}
