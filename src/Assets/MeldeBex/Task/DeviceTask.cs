/*
 * Registers the device by posting a DeviceRequest to "device/register" and returns a StartResponse
 * to the listeners. Unlike the other tasks, it passes a third argument, false, to PostRequest.
 * AddActionsToRequest stores the given list on the request kept by the constructor.
 */
using System;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.action;

namespace Assets.MeldeBex.Task
{
    class DeviceTask : AbstractTask<StartResponse>
    {

        private PostRequest<StartResponse> postRequest;
        private DeviceRequest deviceRequest;


        public DeviceTask(DeviceRequest deviceRequest)
        {
            postRequest = new PostRequest<StartResponse>(deviceRequest,"device/register",false);
            this.deviceRequest = deviceRequest;
        }

        public override void ExecuteTask(Action<StartResponse> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
        {
            postRequest.GetResponse(onSuccessListener,onErrorListener);
        }

        public override void AddActionsToRequest(List<AbstractAppAction> abstractAppActions)
        {
            deviceRequest.nonStrictActions = abstractAppActions;
        }
    }
}
