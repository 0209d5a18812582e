/*
 * Posts a SpendTicketRequest to lottery/spend-ticket and parses the reply as a PlaySpResponse,
 * reporting success or the error body through callbacks.
 */
using System;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;

namespace Assets.MeldeBex.Task
{
    class SpendTicketTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private SpendTicketRequest spendTicketRequest;

        public SpendTicketTask(SpendTicketRequest spendTicketRequest)
        {
            postRequest = new PostRequest<PlaySpResponse>(spendTicketRequest, "lottery/spend-ticket");
            this.spendTicketRequest = spendTicketRequest;
        }

        /// <summary>
        /// Forwards both listeners to PostRequest; the call returns before any reply arrives.
        /// </summary>
        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Replaces the request's nonStrictActions with the given list, on the instance shared with
        /// PostRequest.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            spendTicketRequest.nonStrictActions = abstractAppActions;
        }
    }
}
