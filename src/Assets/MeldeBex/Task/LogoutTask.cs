/*
 * Sends a LogoutRequest to "account/logout" and hands the StartResponse or the error to the
 * listeners. Queued actions given to AddActionsToRequest are stored in the request's
 * nonStrictActions. The list is assigned, not copied, so later changes to it show in the request.
 */
using System;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace Assets.MeldeBex.Task
{
    class LogoutTask : AbstractTask<StartResponse>
    {


        private PostRequest<StartResponse> postRequest;
        private LogoutRequest logoutRequest ;

        public LogoutTask(LogoutRequest logoutRequest)
        {
            postRequest = new PostRequest<StartResponse>(logoutRequest, "account/logout");
            this.logoutRequest = logoutRequest;
        }

        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            logoutRequest.nonStrictActions = abstractAppActions;
        }

        public override void ExecuteTask(Action<StartResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }
    }
}
