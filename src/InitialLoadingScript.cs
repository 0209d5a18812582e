using System;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using com.jalvaria.core.entities.principal.player;

using Assets.MeldeBex.Services;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.Application;

using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;

using OperatingSystem = com.jalvaria.core.entities.principal.player.OperatingSystem;

/// <summary>
/// Script that loads the splash screen and the full screen dialogues, does the initial loading of the xml files and sends the device or start request.
/// </summary>
public class InitialLoadingScript : MonoBehaviour {

	private ScrollingManager scrollingManager;

	/// <summary>
	/// The logger this class.
	/// </summary>
	private static Logger logger = new Logger(typeof(InitialLoadingScript));

	private void Start() {
		scrollingManager = GameObject.FindGameObjectWithTag("ScrollingManager").GetComponent<ScrollingManager>();
		// Renamed so native code can address this object by name; IOSDeviceDataCallback is reached
		// that way.
		gameObject.name = "ScrollingManager";
		
		// The splash scene is loaded synchronously, so it is in place before the dialogue scene
		// starts loading.
		Application.LoadLevelAdditive("SplashScreen");
		StartCoroutine(LoadFullScreenDialogues());
	}

	private IEnumerator LoadFullScreenDialogues() {
		// The dialogue scene must be fully loaded before PreLoadData, because both the device and
		// start paths hide a full screen dialogue on response.
		AsyncOperation async = Application.LoadLevelAdditiveAsync("FullScreenDialogues");
		yield return async;
		
		// now continue with the loading sequence
		PreLoadData();
	}

	/// <summary>
	/// Gets the native device data on Android.
	/// </summary>
	private void GetNativeDeviceData() {		
		logger.Debug ("calling native android java code!");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
		string result = jo.Call<string>("getDeviceInformation"); 		
		logger.Debug("result from native java was " + result);
		string sessionIdJalvaria2 = jo.Call<string>("getJalvaria2SessionId"); 		
		logger.Debug("sessionIdJalvaria2 from jalvaria2 was " + sessionIdJalvaria2);

		Device device = new Device();
		device.operatingSystem = OperatingSystem.ANDROID;
		string sessionId = null;

		// Entries are "key=value" separated by ';'. A value containing '=' is cut at the first
		// '=', and an entry without '=' throws on index 1 and is only logged.
		foreach (string keyValuePairString in result.Split(';')) {
						string[] keyValuePair = keyValuePairString.Split('=');
						// keyValuePair[0] is key = for example color
						// keyValuePair[1] is value = for example blue
						try {
								// Each entry is parsed in its own try, so one bad number or
								// missing value skips only that field and the rest of the device
								// is still sent.
								switch (keyValuePair [0]) {

								case "brand":
										device.brand = keyValuePair [1];
										break;
								case "manufacturer":
										device.manufacturer = keyValuePair [1];
										break;
								case "model":
										device.model = keyValuePair [1];
										break;
								case "kernel":
										device.kernelVersion = keyValuePair [1];
										break;
								case "system":
										device.systemVersion = keyValuePair [1];
										break;
								case "uniqueId":
										device.uniqueId = keyValuePair [1];
										break;
								case "density":
										device.densityFactor = float.Parse (keyValuePair [1], CultureInfo.InvariantCulture);
										break;
								case "heightPixels":
										device.pxHeight = int.Parse (keyValuePair [1]);
										break;
								case "widthPixels":
										device.pxWidth = int.Parse (keyValuePair [1]);
										break;
								case "dpi":
										// dpi may arrive with a fraction, so it is parsed as
										// double and truncated, e.g. "320.5" becomes 320.
										device.dpi = (int)(double.Parse (keyValuePair [1], CultureInfo.InvariantCulture));
										break;
								case "sessionId":
										sessionId = keyValuePair [1];
										break;
								
								default:
										break;
								}
						} catch (Exception e) {
								logger.Error ("error while parsing device information from native " + e.Message);
						}
				}
		// Only the session id from the key list is passed on; sessionIdJalvaria2 is logged and not
		// used further.
		CommitDeviceRequest(device, sessionId);
		}
	}

	private void CommitDeviceRequest(Device device, string jalvaria2SessionId) {				
		// now creating a new device action
		scrollingManager.wasDeviceCall = true;		
		DeviceAction action = new DeviceAction();
		ActionService.FillCommonFieldsInAction(action);
		// A non-empty session id means an existing account is carried over into this device
		// registration.
		if(!String.IsNullOrEmpty(jalvaria2SessionId)) {
			action.portAccount = true;
			action.sessionId = jalvaria2SessionId;
		}
		else {
			action.portAccount = false;
		}
		action.device = device;
		// Zero asks for a full sync, since a new device has no stored sync time.
		action.syncTimestamp = 0;

		//fill everything into request:
		DeviceRequest deviceRequest = new DeviceRequest();
		deviceRequest.action = action;

		// now create and commit the task
		DeviceTask task = new DeviceTask(deviceRequest);
		Action<StartResponse> onSuccessAction = delegate (StartResponse startResponse) {
			DisplayFullscreenDialogues.HideFullScreenDialogue();
			ApplicationHandler.HandleStartResponse(startResponse);
			PreLoadingFinished();
		};
		// On failure only LOTTERY_NOT_FOUND ends the app; other errors leave loading stopped, with
		// PreLoadingFinished never called and the dialogue still shown.
		NetworkService.ExecuteTask(task, onSuccessAction, delegate (RestExceptionResponseBody restExceptionResponseBody) {
			logger.Error("Error reason: " + restExceptionResponseBody.reason);
			switch (restExceptionResponseBody.reason) {
			case RestExceptionReason.LOTTERY_NOT_FOUND:
				Application.Quit();
				break;
			default:
				break;
			}
		});
	}

	/// <summary>
	/// Callback function from ios wrapper when the message 'getDeviceData is called'
	/// </summary>
	/// <param name="deviceData">Device data in key:value pairs separated by ';'.</param>
	public void IOSDeviceDataCallback(string deviceData) {		
		Device device = new Device();

		string sessionID = null;

		// iOS uses ':' between key and value, unlike '=' on Android; empty entries such as after a
		// trailing ';' are skipped.
		foreach(string keyValuePairString in deviceData.Split(';')) {
			if (keyValuePairString.Length < 1)
				continue;
			string[] keyValuePair = keyValuePairString.Split(':');
			// keyValuePair[0] is key = for example color
			// keyValuePair[1] is value = for example blue
			try {
					switch(keyValuePair[0]) {
					case "carrierName":
						device.carrier = keyValuePair[1];
						break;
					case "dpValue":
						device.dpi = int.Parse(keyValuePair[1]);
						break;
					case "model":
						device.model = keyValuePair[1];
						break;
					case "pxHeight":
						device.pxHeight = int.Parse(keyValuePair[1]);
						break;
					case "pxWidth":
						device.pxWidth = int.Parse(keyValuePair[1]);
						break;
					case "uniqueId":
						device.uniqueId = keyValuePair[1];
						break;
					case "version":
						device.systemVersion = keyValuePair[1];
						break;
					case "oldSessionID":
						sessionID = keyValuePair[1];
						break;
					default:
						break;
					}
			}
			catch (Exception e) {
				logger.Error("Error with parsing device data on iOS: " + e.Message);
			}
		}
		
		// Brand and operating system are set after parsing so no key in the data can override
		// them.
		device.brand = "apple";
		device.operatingSystem = OperatingSystem.IOS;
		
		// Normalises an empty id to null, although CommitDeviceRequest treats both alike.
		if (String.IsNullOrEmpty(sessionID))
			sessionID = null;
		
		CommitDeviceRequest(device, sessionID);
	}

	/// <summary>
	/// Loads the XML files and the persisted application, then sends the device or the start request.
	/// </summary>
	private void PreLoadData(){		
		TextUtils.LoadXMLIntoFile(delegate() {
			logger.Debug("finished loading or not loading xml");
			ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
			JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();

			// No stored session means first start on this device, so the device is registered
			// instead of starting a session.
			if(jalvariaApplication.sessionId == null) {
				GetNativeDeviceData();
			}
			else {
				// ELSE case that we have a persisted session id of the app - so we need to send a 'start' action
				scrollingManager.wasDeviceCall = false;
				StartRequest _startRequest = new StartRequest();
				StartAction _startAction = new StartAction();
				// Resumes syncing from the stored timestamp so only newer data is requested.
				_startAction.syncTimestamp = ApplicationHandler.GetJalvariaApplication().syncTimeStamp;
				
				ActionService.FillCommonFieldsInAction(_startAction);
				_startRequest.action = _startAction;
				StartTask _startTask = new StartTask(_startRequest);
				
				NetworkService.ExecuteTask(_startTask,
				             delegate (StartResponse startResponse) {
								DisplayFullscreenDialogues.HideFullScreenDialogue();
								ApplicationHandler.HandleStartResponse(startResponse);
								PreLoadingFinished();
							},
				             delegate (RestExceptionResponseBody restExceptionResponseBody)
								{		
									DisplayFullscreenDialogues.HideFullScreenDialogue();
			
									logger.Error("Error reason: " + restExceptionResponseBody.reason);
									switch(restExceptionResponseBody.reason)
									{
				 						case RestExceptionReason.LOTTERY_NOT_FOUND:
					                     Application.Quit();
					                     break;
				 						default:
					                       break;
				                    }
								}
							);
			}
						
			// Sound and music are applied right after the request is sent, without waiting for its
			// response; with no stored settings the current audio state is left unchanged.
			if(jalvariaApplication.appSettings != null) {
				if(jalvariaApplication.appSettings.sounds) {
					SoundPreferences.UnmuteSoundGlobally();
				} else {
					SoundPreferences.MuteSoundGlobally();
				}
				
				if(jalvariaApplication.appSettings.music) {				
					MusicService.startMusic();
				} else {
					MusicService.stopMusic();
				}
			}
			
			// Also runs before the network response arrives, on both paths.
			ImageCacheValidationService.CheckPictureCache();
		}
		);
	}

	/*
	 * Is executed after the device/start call have been executed
	 */
	private void PreLoadingFinished() {
		// Runs only after a successful device or start response, so the handled response is in
		// place for the rest of the loading.
		EasterEggService.CheckForEastereggs();
		
		
	   // now invoke the loading of the rest jalvaria sequence:
		scrollingManager.LoadData();
	}

	/*
	 * method called when this gameobject is destroyed
	 */
	private void OnDestroy() {
		// Drops the reference so a late network callback does not keep the destroyed manager alive
		// through this script.
		scrollingManager = null;
	}	
}
