/*
 * Posts a StartRequest to the start endpoint and passes the StartResponse, or the error body, to
 * the caller's listeners.
 */
using System;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using UnityEngine;

namespace Assets.MeldeBex.Task
{
    class StartTask : AbstractTask<StartResponse>
    {

        private PostRequest<StartResponse> postRequest;
        private StartRequest startRequest;

        public StartTask(StartRequest startRequest)
        {
            // Like PlaySpTask, passes an extra false argument to PostRequest.
            postRequest = new PostRequest<StartResponse>(startRequest, "start", false);
            this.startRequest = startRequest;
        }

        /// <summary>
        /// Sets the action list on the request object this task's PostRequest was built from.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            startRequest.nonStrictActions = abstractAppActions;
        }

        public override void ExecuteTask(Action<StartResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }
    }
}
