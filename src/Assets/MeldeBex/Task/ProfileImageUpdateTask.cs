/*
 * Posts a ProfileImageUpdateRequest to player/update-profile-image, parses the reply as a
 * ProfileImageUpdateResponse and delivers it, or an error body, through the caller's listeners.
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
    class ProfileImageUpdateTask : AbstractTask<ProfileImageUpdateResponse>
    {
        private PostRequest<ProfileImageUpdateResponse> postRequest;
        private ProfileImageUpdateRequest profileImageUpdateRequest;

        public ProfileImageUpdateTask(ProfileImageUpdateRequest profileImageUpdateRequest)
        {
            postRequest = new PostRequest<ProfileImageUpdateResponse>(profileImageUpdateRequest, "player/update-profile-image");
            this.profileImageUpdateRequest = profileImageUpdateRequest;
        }

        /// <summary>
        /// Asynchronous: success or failure is reported only through the listeners given to
        /// PostRequest.
        /// </summary>
        public override void ExecuteTask(Action<ProfileImageUpdateResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Stores the list as nonStrictActions on the request held by this task, replacing any
        /// earlier list.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.profileImageUpdateRequest.nonStrictActions = abstractAppActions;
        }
    }
}
