/*
 * Posts a ProfileUpdateRequest to player/update-profile and parses the reply as a PlaySpResponse,
 * reporting the result or the error body through callbacks.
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
    class ProfileUpdateTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private ProfileUpdateRequest profileUpdateRequest;

        public ProfileUpdateTask(ProfileUpdateRequest profileUpdateRequest)
        {
            postRequest = new PostRequest<PlaySpResponse>(profileUpdateRequest, "player/update-profile");
            this.profileUpdateRequest = profileUpdateRequest;
        }

        /// <summary>
        /// Hands both listeners to PostRequest; the call returns before the server answers.
        /// </summary>
        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Replaces the action list on the same request instance the PostRequest was constructed
        /// with.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.profileUpdateRequest.nonStrictActions = abstractAppActions;
        }
    }
}
