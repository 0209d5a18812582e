/*
 * Posts a PasswordForgotRequest to account/password-forgotten and parses the reply as a
 * PlaySpResponse. Callers can attach queued app actions to the request before sending.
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
    class PasswordForgotTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private PasswordForgotRequest passwordForgotRequest;

        public PasswordForgotTask(PasswordForgotRequest passwordForgotRequest)
        {
            postRequest = new PostRequest<PlaySpResponse>(passwordForgotRequest, "account/password-forgotten");
            this.passwordForgotRequest = passwordForgotRequest;
        }

        /// <summary>
        /// Forwards both listeners to PostRequest, so the results arrive later through them rather
        /// than as a return value.
        /// </summary>
        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Overwrites any actions already stored on the request with the given list.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.passwordForgotRequest.nonStrictActions = abstractAppActions;
        }
    }
}
