/*
 * Logs in through the "account/login/facebook" endpoint with a LoginSocialRequest and delivers a
 * StartResponse or an error to the listeners. AddActionsToRequest replaces the request's
 * nonStrictActions with the given list. ExecuteTask only forwards both listeners to PostRequest.
 */
using System;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace Assets.MeldeBex.Task
{
    class FacebookLoginTask : AbstractTask<StartResponse>
    {

        private PostRequest<StartResponse> postRequest;
        private LoginSocialRequest loginSocialRequest;


        public FacebookLoginTask(LoginSocialRequest loginSocialRequest)
        {
            postRequest = new PostRequest<StartResponse>(loginSocialRequest, "account/login/facebook");
            this.loginSocialRequest = loginSocialRequest;
        }

        public override void ExecuteTask(Action<StartResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            loginSocialRequest.nonStrictActions = abstractAppActions;
        }


    }
}
