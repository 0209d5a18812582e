/*
 * Sends a NonStrictRequest by POST to the non-strict/ endpoint and passes the parsed
 * PlaySpResponse, or the error body, to the caller's callbacks.
 */
using System;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;

namespace Assets.MeldeBex.Task
{
    class NonStrictTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private NonStrictRequest nonStrictRequest;

        public NonStrictTask(NonStrictRequest nonStrictRequest)
        {
            postRequest = new PostRequest<PlaySpResponse>(nonStrictRequest, "non-strict/");
            this.nonStrictRequest = nonStrictRequest;
        }

        /// <summary>
        /// Replaces the request's nonStrictActions list. The request is the same object handed to
        /// PostRequest in the constructor.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.nonStrictRequest.nonStrictActions = abstractAppActions;
        }

        /// <summary>
        /// Returns nothing: the outcome arrives only through one of the two listeners handed on to
        /// PostRequest.
        /// </summary>
        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }
    }
}
