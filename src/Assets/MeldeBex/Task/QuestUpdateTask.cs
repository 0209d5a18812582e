/*
 * Fetches player/quests with a POST that carries no body and passes the QuestsResponse to a single
 * listener.
 */
using System;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;

namespace Assets.MeldeBex.Task
{
    class QuestUpdateTask
    {
        private PostRequest<QuestsResponse> postRequest;

        public QuestUpdateTask()
        {
            postRequest = new PostRequest<QuestsResponse>(null, "player/quests");
        }

        /// <summary>
        /// Passes null as the error listener. Unlike the AbstractTask subclasses, no actions can be
        /// attached here.
        /// </summary>
        public void ExecuteTask(Action<QuestsResponse> onSuccessListener)
        {
            postRequest.GetResponse(onSuccessListener, null);
        }
    }
}
