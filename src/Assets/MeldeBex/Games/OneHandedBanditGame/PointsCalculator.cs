/*
 * Scores the round when the game timer ends. Start runs the timer for gameDuration with this
 * object as the callback. TimerFinished then calls MeasureGameAndBrandDuration.StopGameDuration,
 * computes points from where the playable reels stand, and opens the debrief screen with them.
 */
using Assets.MeldeBex.Games.Timers;
using UnityEngine;

namespace Assets.MeldeBex.Games.OneHandedBanditGame
{
    public class PointsCalculator : MonoBehaviour, TimerFinishedCallbackInterface
    {
        private TweakValuesHereOneHandedBanditGame oneHandedBanditGame;
        private float timeSinceStart;
        private bool isAlreadyGoingToDebrief;
        private GameTimer gameTimer;
        private SliceController sliceController;

        // Use this for initialization
        void Start()
        {
            isAlreadyGoingToDebrief = false;
            timeSinceStart = 0f;
            oneHandedBanditGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereOneHandedBanditGame>();
            gameTimer = GameObject.Find("TimerContainer").GetComponent<GameTimer>();
            gameTimer.StartTimer(oneHandedBanditGame.gameDuration, this);
            sliceController = GameObject.Find("GraphicsContainer").GetComponent<SliceController>();
        }

        private int getNumberOfPoints()
        {
            float points = 0f;
            // Each playable reel is worth an equal share of the base points plus the per-roll
            // bonus; with 50, 4 rolls and 20, that is (50 + 80) / 4 = 32.5.
            float amountToAddToPointsIfAlignmentIsZero = ((oneHandedBanditGame.basePoints + (oneHandedBanditGame.numberOfRolls * oneHandedBanditGame.extraPointsPerRoll)) / ((float)oneHandedBanditGame.numberOfRolls));
            bool isAnyWheelRotating = false;
            // Skips index 0 and the last index, which are the fixed margin strips.
            for (int i = 1; i < sliceController.coordinatesOfWheels.Length - 1; i++)
            {
                if (!sliceController.GetIsWheelRotating(i))
                {
                    var coordinateOfWheel = sliceController.coordinatesOfWheels[i];
                    // Scales the share by the reel's distance from 0.5: the factor is 1 at
                    // position 0, 0 at 0.5, and 0.98 at 0.99. For example, 0.25 gives 0.5 × 32.5 =
                    // 16.25.
                    var amountAlignedToThePoints = ((coordinateOfWheel > 0.5f) ? (2f * (coordinateOfWheel - 0.5f)) : (1f - 2f * coordinateOfWheel)) * amountToAddToPointsIfAlignmentIsZero;
                    points += amountAlignedToThePoints;
                }
                else
                {
                    // A reel that is still spinning scores nothing; the flag goes to
                    // GameResultHandler along with the raw positions.
                    isAnyWheelRotating = true;
                }
            }
            GameResultHandler gameResultHandler = GameObject.Find("GameUtilities").GetComponent<GameResultHandler>();
            gameResultHandler.SetAlignmentGameAnswer(sliceController.coordinatesOfWheels, isAnyWheelRotating);
            // Truncates toward zero, so 16.25 + 32.5 = 48.75 returns 48.
            return (int)points;
        }
        public void TimerFinished()
        {
            MeasureGameAndBrandDuration.StopGameDuration();
            DebriefScreenLoader.GoToDebriefScreen(getNumberOfPoints(), 0);
        }
    }
}
