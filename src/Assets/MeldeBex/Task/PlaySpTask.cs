/*
 * Posts a PlaySpRequest to match/sp/play and hands the PlaySpResponse, or the error body, to the
 * caller's listeners.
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
    class PlaySpTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private PlaySpRequest playSpRequest;

        public PlaySpTask(PlaySpRequest playSpRequest)
        {
            // Passes a third argument of false to PostRequest, which most tasks in this folder
            // leave out.
            postRequest = new PostRequest<PlaySpResponse>(playSpRequest, "match/sp/play", false);
            this.playSpRequest = playSpRequest;
        }

        /// <summary>
        /// Sets nonStrictActions on the same request object the PostRequest was built from.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.playSpRequest.nonStrictActions = abstractAppActions;
        }

        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }
    }
}
