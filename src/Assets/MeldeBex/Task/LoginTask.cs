/*
 * Sends a LoginRequest to "account/login" and reports the StartResponse or a
 * RestExceptionResponseBody to the listeners. AddActionsToRequest stores the given list in the
 * request's nonStrictActions, replacing any earlier one.
 */
using com.jalvaria.core.dto.app.response;
using System;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.exception.rest.annotation;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace Assets.MeldeBex.Task
{
    class LoginTask : AbstractTask<StartResponse>
    {
        private PostRequest<StartResponse> postRequest;
        private LoginRequest loginRequest;

        public LoginTask(LoginRequest loginRequest)
        {
            postRequest = new PostRequest<StartResponse>(loginRequest,"account/login");
            this.loginRequest = loginRequest;
        }

        public override void ExecuteTask(Action<StartResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            loginRequest.nonStrictActions = abstractAppActions;
        }

    }
}
