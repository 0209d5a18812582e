/*
 * Posts to the same "player/items" endpoint with a null body, but takes only a success listener
 * and passes null for the error listener.
 */
using System;
using com.jalvaria.core.dto.app.response;

namespace Assets.MeldeBex.Task
{
    class ItemUpdateTask
    {

        private PostRequest<ItemsResponse> postRequest;

        public ItemUpdateTask()
        {
            postRequest = new PostRequest<ItemsResponse>(null, "player/items");
        }

        public void ExecuteTask(Action<ItemsResponse> onSuccessListener)
        {
            postRequest.GetResponse(onSuccessListener, null);
        }
    }
}
