/*
 * Runs a request task after attaching the app actions stored on disk, unless
 * PersistencyService.nonStrictActionsSending is set. When not set, ExecuteTask loads every stored
 * action and adds them only if the list is non-null and non-empty. In every case it then executes
 * the task with the caller's success and error listeners.
 */
using Assets.MeldeBex.Task;
using com.jalvaria.core.dto.app.action;
using System;
using System.Collections.Generic;

namespace Assets.MeldeBex.Services
{
    class NetworkService
    {

        public NetworkService() { }

        public static void ExecuteTask<ResultClass>(AbstractTask<ResultClass> abstractTask, Action<ResultClass> onSuccessListener, Action<com.jalvaria.core.exception.rest.annotation.RestExceptionResponseBody> onErrorListener)
        {
            if (!PersistencyService.nonStrictActionsSending)
            {
                List<AbstractAppAction> allActions = GetAbstractAppActions();

                if (allActions != null && allActions.Count != 0) abstractTask.AddActionsToRequest(allActions);

            }
            abstractTask.ExecuteTask(onSuccessListener, onErrorListener);

        }

        private static List<AbstractAppAction> GetAbstractAppActions()
        {
            return PersistencyService.LoadAllAbstractAppActionsFromHardDisk().abstractAppActions;

        }
    }
}
