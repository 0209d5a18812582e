using System.Collections.Generic;
using Assets.AppEntities;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Games;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.item.boost;
using UnityEngine;

/// <summary>
/// Between a game and its result: writes the score or the cancel into the game result, spends the
/// game's active boost and has the game evaluated once per game (loot, the queued
/// EvaluateGameAction, quest progress), then loads the debrief scene. Static, because the games
/// reach it from their own scenes; an instance only carries the delay and dies with the game scene.
/// </summary>
class DebriefScreenLoader : MonoBehaviour
{
    /// <summary>
    /// Set once the game is evaluated; SubGameLoaderScript.LoadLevel clears it for the next game.
    /// </summary>
    internal static bool postRequestSendAlready;

    private static List<DebriefItem> loot;

    private static Logger logger = new Logger(typeof(DebriefScreenLoader));

    /// <summary>
    /// The delay in milliseconds keeps the finished game on screen, e.g. the rebuilt picture.
    /// </summary>
    internal static void GoToDebriefScreen(int score, int delayInMillis)
    {
        AppGame appGame = SubGameLoaderScript.GetAppGame();
        if (postRequestSendAlready || appGame == null)
        {
            return;
        }
        appGame.playSpResponse.gameResult.score = score;
        EvaluateGame(appGame);
        new GameObject("DebriefScreenLoader").AddComponent<DebriefScreenLoader>().StartCoroutine(Timer.Start(delayInMillis / 1000f, delegate ()
        {
            UnityEngine.Application.LoadLevel("Debrief");
        }));
    }

    /// <summary>
    /// The game was left early: it is evaluated as canceled, so it brings no loot.
    /// </summary>
    internal static void StoppedSubGameBeforeEnd()
    {
        AppGame appGame = SubGameLoaderScript.GetAppGame();
        if (postRequestSendAlready || appGame == null)
        {
            return;
        }
        appGame.playSpResponse.gameResult.canceled = true;
        EvaluateGame(appGame);
    }

    internal static void SetLoot(List<DebriefItem> loot)
    {
        DebriefScreenLoader.loot = loot;
    }

    /// <summary>
    /// The advertiser's address: the banner of the game just played.
    /// </summary>
    internal static string GetWebAddress()
    {
        return SubGameLoaderScript.GetAppGame().playSpResponse.game.gameMediaTargeting.banner.bannerUrl;
    }

    private static void EvaluateGame(AppGame appGame)
    {
        postRequestSendAlready = true;
        List<BoostSpentAction> spentBoosts = new List<BoostSpentAction>();
        Boost boost = BoostService.SpendBoost(BoostService.GetBoostType(SubGameLoaderScript.GetCurrentGameType()));
        if (boost != null)
        {
            BoostService.AddSpendBoostToList(boost, spentBoosts, appGame.playSpResponse.gameResult.id);
            // A boost with no games left is no longer active.
            if (boost.remainingGames <= 0)
            {
                BoostService.GetActiveBoosts().Remove(boost);
            }
        }
        logger.Debug("evaluating game, score: " + appGame.playSpResponse.gameResult.score + ", canceled: " + appGame.playSpResponse.gameResult.canceled);
        GameEvaluationService.EvaluateGame(appGame, spentBoosts);
        ApplicationHandler.SaveJalvariaApplicationToHardDisk();
    }
}
