/*
 * Registers through the "account/register/facebook" endpoint with a RegisterSocialRequest and
 * delivers a StartResponse or an error to the listeners. AddActionsToRequest replaces the
 * request's nonStrictActions with the given list. ExecuteTask only forwards both listeners to
 * PostRequest.
 */
using System;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace Assets.MeldeBex.Task
{
    class FacebookRegisterTask : AbstractTask<StartResponse>
    {
        private PostRequest<StartResponse> postRequest;
        private RegisterSocialRequest registerSocialRequest;


        public FacebookRegisterTask(RegisterSocialRequest registerSocialRequest)
        {
            postRequest = new PostRequest<StartResponse>(registerSocialRequest, "account/register/facebook");
            this.registerSocialRequest = registerSocialRequest;
        }

        public override void ExecuteTask(Action<StartResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            registerSocialRequest.nonStrictActions = abstractAppActions;
        }

    }
}
