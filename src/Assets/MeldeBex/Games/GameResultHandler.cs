/*
 * Builds the answer object for each mini-game type, stores it on the current app game's play
 * response, and marks whether the game counts as successful. Each setter writes the player's
 * result into the answer fields, often as comma-separated strings, and applies its own pass
 * threshold. All of them write through SubGameLoaderScript.GetAppGame, so a loaded app game must
 * exist when they are called.
 */
using Assets.AppEntities;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.match;
using System.Collections.Generic;
using System.Globalization;
using Utils;
using UnityEngine;

namespace Assets.MeldeBex.Games
{
	internal class GameResultHandler : MonoBehaviour
	{
		private readonly Logger logger = new Logger(typeof(GameResultHandler));

		private void SetAnswer(GameAnswer gameAnswer)
		{
			SubGameLoaderScript.GetAppGame().playSpResponse.gameResult.answer = gameAnswer;
		}

		private void SetSuccessful(bool successful)
		{
			logger.Debug("Was game successful: " + successful);
			SubGameLoaderScript.GetAppGame().playSpResponse.gameResult.successful = successful;
		}

		internal void SetQuestionGameAnswer(QuestionAnswer questionAnswer, bool isCorrect)
		{
			QuestionGameAnswer questionGameAnswer = new QuestionGameAnswer();
			questionGameAnswer.answer = questionAnswer;
			SetAnswer(questionGameAnswer);
			SetSuccessful(questionAnswer.correct);
		}

		internal void SetPositioningGameAnswer(List<Vector2> markers, int correctPositions)
		{
			List<AnsweredPosition> answeredPositions = new List<AnsweredPosition>();
			PositioningGameAnswer positioningGameAnswer = new PositioningGameAnswer();
			foreach (Vector2 marker in markers)
			{
				AnsweredPosition answeredPosition = new AnsweredPosition();
				answeredPosition.x = marker.x;
				answeredPosition.y = marker.y;
				answeredPositions.Add(answeredPosition);
			}
			positioningGameAnswer.differences = answeredPositions;
			SetAnswer(positioningGameAnswer);
			// Success needs at least 4 correct positions; the markers are stored as given.
			SetSuccessful(correctPositions >= 4);
		}

		internal void SetAlignmentGameAnswer(float[] coordinatesOfWheels, bool wasSomeRollNotStopped)
		{
			// Only the inner elements from index 1 to Length - 2 are written and scored; the first
			// and last entries are skipped.
			string offsets = coordinatesOfWheels[1].ToString(CultureInfo.InvariantCulture);
			for (int i = 2; i < coordinatesOfWheels.Length - 1; i++)
			{
				offsets = offsets + "," + coordinatesOfWheels[i].ToString(CultureInfo.InvariantCulture);
			}
			AlignmentGameAnswer alignmentGameAnswer = new AlignmentGameAnswer();
			alignmentGameAnswer.offsets = offsets;
			SetAnswer(alignmentGameAnswer);
			if (!wasSomeRollNotStopped)
			{
				float deviation = 0f;
				// Each offset is scored by its distance to the nearest whole number, doubled. For
				// example, offsets 0.05 and 0.98 give 0.1 + 0.04 = 0.14, which is under the 0.2
				// limit, so the game succeeds.
				for (int j = 1; j < coordinatesOfWheels.Length - 1; j++)
				{
					float offset = coordinatesOfWheels[j];
					if (offset < 0.5f)
					{
						deviation += offset * 2f;
					}
					else
					{
						deviation += (1f - offset) * 2f;
					}
				}
				SetSuccessful(deviation < 0.2f);
			}
			else
			{
				// A wheel still rolling fails the game, whatever the offsets are.
				SetSuccessful(false);
			}
		}

		internal void SetOrderingGameAnswer(SwapGame.BlockActor[,] blockActors)
		{
			// Indexed by current slot, each entry holds the slot that block belongs in.
			int[] orders = new int[blockActors.Length];
			int misplacedBlocks = 0;
			for (int i = 0; i < blockActors.GetLength(0); i++)
			{
				for (int j = 0; j < blockActors.GetLength(1); j++)
				{
					IntVector2 correctIndex = blockActors[i, j].GetCorrectIndex();
					// Slots are numbered row by row, using the first dimension as the width: in a
					// 3 by 3 grid, index (1, 2) becomes slot 2 * 3 + 1 = 7.
					int correctPosition = correctIndex.y * blockActors.GetLength(0) + correctIndex.x;
					IntVector2 currentIndex = blockActors[i, j].GetCurrentIndex();
					int currentPosition = currentIndex.y * blockActors.GetLength(0) + currentIndex.x;
					orders[currentPosition] = correctPosition;
					if (currentPosition != correctPosition)
					{
						misplacedBlocks++;
					}
				}
			}
			OrderingGameAnswer orderingGameAnswer = new OrderingGameAnswer();
			orderingGameAnswer.orders = IntArrayToString(orders);
			SetAnswer(orderingGameAnswer);
			// Up to two misplaced blocks still count as success, so a single swap passes.
			SetSuccessful(misplacedBlocks <= 2);
		}

		internal void SetSelectingGameAnswers(int[] order, int[] tries)
		{
			SelectingGameAnswer selectingGameAnswer = new SelectingGameAnswer();
			selectingGameAnswer.order = IntArrayToString(order);
			selectingGameAnswer.tries = IntArrayToString(tries);
			SetAnswer(selectingGameAnswer);
			int penalty = 0;
			for (int i = 0; i < order.Length; i++)
			{
				logger.Debug("order[" + i + "]: " + order[i] + "tries[" + i + "]: " + tries[i]);
				// A -1 try sets the penalty to 10, overwriting what was summed so far, and the
				// next step adds -2, leaving 8; every other count adds tries minus one.
				if (tries[i] == -1)
				{
					penalty = 10;
				}
				if (tries[i] != 1)
				{
					penalty += tries[i] - 1;
				}
			}
			// This passes when there is at most one extra try across all items.
			SetSuccessful(penalty <= 1);
		}

		internal void SetPairingGameAnswer(int amountOfPairs, int failedAttempts, string pairsString, int totalAttempts)
		{
			PairingGameAnswer pairingGameAnswer = new PairingGameAnswer();
			pairingGameAnswer.amountOfPairs = amountOfPairs;
			pairingGameAnswer.failedAttempts = failedAttempts;
			pairingGameAnswer.pairs = pairsString;
			pairingGameAnswer.totalAttempts = totalAttempts;
			SetAnswer(pairingGameAnswer);
			// Success allows at most one failed attempt.
			SetSuccessful(failedAttempts <= 1);
		}

		private string IntArrayToString(int[] array)
		{
			// Expects at least one element; {3, 1, 2} becomes "3,1,2".
			string joined = array[0].ToString();
			for (int i = 1; i < array.Length; i++)
			{
				joined = joined + "," + array[i].ToString();
			}
			return joined;
		}
	}
}
