/*
 * Stamps shared metadata onto app actions before they are sent: app version, current IP address,
 * the application's session id, a millisecond Unix timestamp and the network type. The list
 * variant fills each element the same way, and the network type is derived from Unity's
 * reachability state.
 */
namespace Assets.MeldeBex.Services
{
	using System.Collections.Generic;
	using Assets.MeldeBex.Application;
	using Assets.MeldeBex.Utils;
	using com.jalvaria.core.dto.app.action;
	using com.jalvaria.core.entities.principal.player;
	using UnityEngine;

	class ActionService
	{
		public ActionService()
		{
		}

		public static void FillCommonFieldsInAction(AbstractAppAction abstractAppAction)
		{
			abstractAppAction.appVersion = Config.versionName;
			abstractAppAction.ipAddress = ActionUtils.GetCurrentIpAddress();

			JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
			// The session id is read at call time, so an action filled before a new session
			// arrives keeps the old id.
			abstractAppAction.sessionId = jalvariaApplication.sessionId;

			abstractAppAction.timestamp = ActionUtils.GetCurrentTimeStampSinceUnixInMillis();
			abstractAppAction.networkType = GetNetworkType();
		}

		public static void FillCommonFieldsInActionList(List<AbstractAppAction> abstractAppActions)
		{
			// Each action is filled separately, so timestamps may differ within one list; an empty
			// list is left unchanged.
			foreach (AbstractAppAction action in abstractAppActions)
			{
				action.appVersion = Config.versionName;
				action.ipAddress = ActionUtils.GetCurrentIpAddress();

				JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
				action.sessionId = jalvariaApplication.sessionId;

				action.timestamp = ActionUtils.GetCurrentTimeStampSinceUnixInMillis();
				action.networkType = GetNetworkType();
			}
		}

		public static NetworkType GetNetworkType()
		{
			// Defaulting to UNKNOWN makes NotReachable and any reachability value not listed below
			// both yield UNKNOWN.
			NetworkType networkType = NetworkType.UNKNOWN;

			switch (Application.internetReachability)
			{
				case NetworkReachability.NotReachable:
					networkType = NetworkType.UNKNOWN;
					break;
				case NetworkReachability.ReachableViaCarrierDataNetwork:
					networkType = NetworkType.MOBILE;
					break;
				case NetworkReachability.ReachableViaLocalAreaNetwork:
					networkType = NetworkType.WIFI;
					break;
			}
			return networkType;
		}
	}
}
