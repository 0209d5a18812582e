/*
 * Posts a PushIdRequest to device/pushid, parses the reply as a PlaySpResponse and reports it
 * through callbacks.
 */
using System;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;

namespace Assets.MeldeBex.Task
{
    class PushIdTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private PushIdRequest pushIdRequest;

        public PushIdTask(PushIdRequest pushIdRequest)
        {
            postRequest = new PostRequest<PlaySpResponse>(pushIdRequest, "device/pushid");
            this.pushIdRequest = pushIdRequest;
        }

        /// <summary>
        /// Results arrive only through the listeners forwarded to PostRequest.
        /// </summary>
        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Overwrites nonStrictActions on the request this task was built with.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.pushIdRequest.nonStrictActions = abstractAppActions;
        }
    }
}
