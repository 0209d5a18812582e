/*
 * Posts a PrizeConfirmRequest to prize/confirm-prize and reports the outcome through callbacks.
 * The reply is parsed as a PrizeConfirmResponse, not the PlaySpResponse that many sibling tasks
 * use.
 */
using System;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using Object = System.Object;

namespace Assets.MeldeBex.Task
{
    class PrizeConfirmTask : AbstractTask<PrizeConfirmResponse>
    {
        private PostRequest<PrizeConfirmResponse> postRequest;
        private PrizeConfirmRequest prizeConfirmRequest;

        public PrizeConfirmTask(PrizeConfirmRequest prizeConfirmRequest)
        {
            postRequest = new PostRequest<PrizeConfirmResponse>(prizeConfirmRequest, "prize/confirm-prize");
            this.prizeConfirmRequest = prizeConfirmRequest;
        }

        /// <summary>
        /// Both listeners go straight to PostRequest; this method neither waits nor returns a
        /// result.
        /// </summary>
        public override void ExecuteTask(Action<PrizeConfirmResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Replaces the request's action list with the one given, on the instance passed to
        /// PostRequest.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.prizeConfirmRequest.nonStrictActions = abstractAppActions;
        }
    }
}
