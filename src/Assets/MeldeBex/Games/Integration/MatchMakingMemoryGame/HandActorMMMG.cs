/*
 * Lets the integration pick memory cards through code: index 0 is the top card and index 1 the
 * bottom card, both set through SetCardController. EnableUserInteraction fades the description
 * banner and reports the animation as finished to the game state controller.
 */
using UnityEngine;
using Assets.MeldeBex.Games.MatchMakingMemoryGame;

namespace Assets.MeldeBex.Games.Integration.MatchMakingMemoryGame
{
	public class HandActorMMMG : MonoBehaviour
	{
		private CardController[] cardControllers = new CardController[2];

		public GameStateController gameStateController;

		public void SetCardController(int index, CardController cardController)
		{
			cardControllers[index] = cardController;
		}

		public void TapTopCard()
		{
			cardControllers[0].ChooseCardThroughCode();
		}

		public void TapBottomCard()
		{
			cardControllers[1].ChooseCardThroughCode();
		}

		public void EnableUserInteraction()
		{
			GetComponent<FadeOutIntegrationDescription>().DestroyDescriptionBanner();
			gameStateController.SetAnimationFinished();
		}

		internal void ShowCorrectText()
		{
			GameObject.Find("Perfekt!").GetComponent<PerfectTextActor>().ShowText();
		}
	}
}
