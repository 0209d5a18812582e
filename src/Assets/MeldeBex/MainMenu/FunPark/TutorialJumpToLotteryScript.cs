/*
 * When enabled after Debrief2Tutorial has finished and the lottery tutorial has no start time,
 * this jumps the ScrollingManager straight to the Lottery scene. In every other case it only logs.
 */
using Assets.MeldeBex.Application;
using Assets.MeldeBex.TutorialManager;
using UnityEngine;

namespace Assets.MeldeBex.MainMenu.FunPark
{
    class TutorialJumpToLotteryScript : MonoBehaviour {
	private static readonly Logger logger = new Logger(typeof(TutorialJumpToLotteryScript));

	void OnEnable() {
		if (TutorialMaster.IsTutorialFinished(TutorialType.Debrief2Tutorial)) {
			logger.Debug("AfterGame2 was shown!");
			if(!ApplicationHandler.GetJalvariaApplication().playerTutorial.lotteryTutorial.startedOn.HasValue){
				logger.Debug("LotteryTutorial was not shown, navigate to the lottery");
				ScrollingManager scrollingManager = GameObject.FindGameObjectWithTag ("ScrollingManager").GetComponent<ScrollingManager> ();
				if(scrollingManager != null) {
					logger.Debug("navigate!");
					scrollingManager.ScrollToScene(SwipingScenes.Lottery);
				}
			}
		}
	}
    }
}
