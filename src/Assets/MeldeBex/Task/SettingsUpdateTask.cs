/*
 * Posts a SettingsUpdateRequest to player/update-settings and parses the reply as a
 * PlaySpResponse. Callers can attach queued actions before sending.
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
    class SettingsUpdateTask : AbstractTask<PlaySpResponse>
    {
        private PostRequest<PlaySpResponse> postRequest;
        private SettingsUpdateRequest settingsUpdateRequest;

        public SettingsUpdateTask(SettingsUpdateRequest settingsUpdateRequest)
        {
            postRequest = new PostRequest<PlaySpResponse>(settingsUpdateRequest, "player/update-settings");
            this.settingsUpdateRequest = settingsUpdateRequest;
        }

        /// <summary>
        /// Asynchronous: the result or the error body is delivered only through the two listeners
        /// passed on.
        /// </summary>
        public override void ExecuteTask(Action<PlaySpResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }

        /// <summary>
        /// Overwrites the action list on the same request instance given to PostRequest in the
        /// constructor.
        /// </summary>
        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            this.settingsUpdateRequest.nonStrictActions = abstractAppActions;
        }
    }
}
