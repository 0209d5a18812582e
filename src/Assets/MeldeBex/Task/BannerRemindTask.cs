/*
 * Posts a BannerRemindRequest to "banner/remind" and passes the PlaySpResponse or the error to the
 * listeners. The constructor hands the request to PostRequest and also keeps it, so
 * AddActionsToRequest can set its nonStrictActions list. The list is assigned, not copied.
 */
using System;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace Assets.MeldeBex.Task
{
    class BannerRemindTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private BannerRemindRequest bannerRemindRequest;

        public BannerRemindTask(BannerRemindRequest bannerRemindRequest)
        {
            postRequest = new PostRequest<PlaySpResponse>(bannerRemindRequest,"banner/remind");
            this.bannerRemindRequest = bannerRemindRequest;
        }

        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener,Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener,onErrorListener);
        }

        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            bannerRemindRequest.nonStrictActions = abstractAppActions;
        }
    }
}
