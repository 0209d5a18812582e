/*
 * Runs one round of the sling-shot game. StartGame hides the timer and then either shows and
 * restarts the counter animation or, when no tweak values are set, calls GoToGame directly.
 * GoToGame scatters the blocks and starts the timer, and TimerFinished scores the round and puts
 * the blocks back.
 */
using UnityEngine;

using Assets.MeldeBex.Games.Timers;

namespace Assets.MeldeBex.Games.SlingShotGame {
    class GameScheduleTT:GameSchedulePrototype, TimerFinishedCallbackInterface {
		public GameObject blockContainer, counterText;
		public GameLogicTT gameLogic;
		public TweakValuesHereSlingShotGame tweakValuesHereSlingShotGame;

        public GameTimer gameTimer;

		internal void StartGame() {
			if (gameTimer != null) {
				gameTimer.ShowTimer(false);
			}
			if(tweakValuesHereSlingShotGame != null) {
                counterText.SetActive(true);
                counterText.GetComponent<CounterTextController>().ResetAnimation();
			} else {
				GoToGame();
			}
		}

		internal override void GoToGame() {
			gameLogic.moveBlocksToRandomPositions ();
			if (gameTimer != null && tweakValuesHereSlingShotGame != null) {
				gameTimer.StartTimer(tweakValuesHereSlingShotGame.gameduration, this);
			}
		}

        public void TimerFinished() {
			// Clearing the field means a later GoToGame call will not start a timer again.
			gameTimer = null;
            gameLogic.CalculateScores();
            gameLogic.ResetBlockPositions ();
        }
	}
}
