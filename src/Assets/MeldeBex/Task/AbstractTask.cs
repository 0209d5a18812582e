/*
 * Base for server calls, typed by their response. ExecuteTask sends the call and reports to a
 * success or an error listener, and AddActionsToRequest attaches queued actions to the outgoing
 * request.
 */
using System;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;

namespace Assets.MeldeBex.Task
{
    abstract class AbstractTask<ResultClass>
    {
        public abstract void ExecuteTask(Action<ResultClass> onSuccessListener,Action<RestExceptionResponseBody> onErrorListener);

        public abstract void AddActionsToRequest(List<AbstractAppAction> abstractAppActions);
    }
}
