/*
 * Posts a RegisterRequest to account/register and delivers the StartResponse, or the error body,
 * to the caller's listeners.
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
    class RegisterTask : AbstractTask<StartResponse>
    {
        private PostRequest<StartResponse> postRequest;
        private RegisterRequest registerRequest;

        public RegisterTask(RegisterRequest registerRequest)
        {
            postRequest = new PostRequest<StartResponse>(registerRequest, "account/register");
            this.registerRequest = registerRequest;
        }

        /// <summary>
        /// Forwards both listeners; the registration outcome arrives later through one of them.
        /// </summary>
        public override void ExecuteTask(Action<StartResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Puts the given actions on the request object shared with PostRequest, replacing any
        /// earlier list.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.registerRequest.nonStrictActions = abstractAppActions;
        }
    }
}
