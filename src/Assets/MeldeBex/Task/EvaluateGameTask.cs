/*
 * Sends an EvaluateGameRequest to "match/game/evaluate" and reports the PlaySpResponse or a
 * RestExceptionResponseBody through the listeners. AddActionsToRequest puts the queued actions
 * into the request's nonStrictActions, replacing any list already set there.
 */
using System;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace Assets.MeldeBex.Task
{
    class EvaluateGameTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private EvaluateGameRequest evaluateGameRequest;



        public EvaluateGameTask(EvaluateGameRequest evaluateGameRequest)
        {
            postRequest = new PostRequest<PlaySpResponse>(evaluateGameRequest,"match/game/evaluate");
            this.evaluateGameRequest = evaluateGameRequest;
            
        }

        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            evaluateGameRequest.nonStrictActions = abstractAppActions;
        }
    }
}
