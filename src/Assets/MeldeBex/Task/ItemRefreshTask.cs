/*
 * Posts to "player/items" with a null body and passes the ItemsResponse or the error to the
 * listeners. It takes no request and no queued actions, and it does not extend AbstractTask.
 */
using System;
using com.jalvaria.core.dto.app.response;

namespace Assets.MeldeBex.Task
{
    class ItemRefreshTask
    {

        private PostRequest<ItemsResponse> postRequest;

        public ItemRefreshTask()
        {
            postRequest = new PostRequest<ItemsResponse>(null, "player/items");
        }

        public void ExecuteTask(Action<ItemsResponse> onSuccessListener, Action<com.jalvaria.core.exception.rest.annotation.RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener, onErrorListener);
        }
    }
}
