/*
 * Requests a new sub-game of a given type from the server and prepares it for play. On success,
 * the response and the quest type are stored as the current AppGame that evaluation reads later,
 * and the game's media is fetched; the caller's listener receives the result of that fetch. On
 * failure, a retry dialogue is shown whose OK button runs the same request again with the same
 * handlers, for as many failures as occur.
 */
using System;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.quest;
using com.jalvaria.core.exception.rest.annotation;
using Assets.AppEntities;
using Assets.MeldeBex.Games;
using Assets.MeldeBex.MainMenu;
using UnityEngine.Events;

namespace Assets.MeldeBex.Services
{
    class GameService
    {
        private static readonly Logger logger = new Logger(typeof(GameService));

        /// <summary>
        /// gets a sub game of the given type, attaches it to the currently used AppGame and downloads the media for display (async calls)
        /// </summary>
        public static void GetGameOfType(GameType gameType, Action<string[]> onSuccessListener, QuestType? questType)
        {
            var playSpRequest = new PlaySpRequest();
            playSpRequest.action = new PlaySpAction();
            playSpRequest.action.gameType = gameType;
            playSpRequest.action.questType = questType;
            logger.Debug("gameType: " + gameType);

            ActionService.FillCommonFieldsInAction(playSpRequest.action);

            PlaySpTask playSpTask = new PlaySpTask(playSpRequest);

            // Storing the AppGame before the media download means the response is already in place
            // when the caller's listener runs.
            Action<PlaySpResponse> onSuccess = delegate(PlaySpResponse playSpResponse)
            {
                logger.Debug("worked!");

                //attach game to appGame so that it is stored for the evaluation task
                SubGameLoaderScript.SetAppGame(new AppGame
                {
                    playSpResponse = playSpResponse,
                    questType = questType
                });


                MediaService.GetMediaForGame(playSpResponse.game, onSuccessListener);                
            };

            // The handler is declared first and assigned afterwards so the retry delegate inside
            // it can pass the same handler again.
            Action<RestExceptionResponseBody> onError = null;
            onError = delegate(RestExceptionResponseBody restExceptionResponseBody)
            {
                logger.Debug("didn't work! "+restExceptionResponseBody.reason);
                
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.RetryDialogue);
                // The retry hides the dialogue and reruns the same playSpTask instance, so the
                // request is not rebuilt and keeps the action fields filled at the start.
                UnityAction action = delegate
                {
                    logger.Debug("retry!");
                    DisplayFullscreenDialogues.HideFullScreenDialogue();
                    NetworkService.ExecuteTask(playSpTask, onSuccess, onError);
                };

                DisplayFullscreenDialogues.AddOkButtonAction(action);
            };

            NetworkService.ExecuteTask(playSpTask, onSuccess, onError);
        }
    }
}
