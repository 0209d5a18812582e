/*
 * Posts a SaltRequest to account/salt and returns the SaltResponse, or the error body, through
 * callbacks.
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
    class SaltTask : AbstractTask<SaltResponse>
    {
        private PostRequest<SaltResponse> postRequest;
        private SaltRequest saltRequest;

        public SaltTask(SaltRequest saltRequest)
        {
            postRequest = new PostRequest<SaltResponse>(saltRequest, "account/salt");
            this.saltRequest = saltRequest;
        }

        /// <summary>
        /// Hands both listeners to PostRequest; nothing is returned directly.
        /// </summary>
        public override void ExecuteTask(Action<SaltResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Replaces nonStrictActions on the request held by this task with the given list.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.saltRequest.nonStrictActions = abstractAppActions;
        }
    }
}
