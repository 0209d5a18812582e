using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GUI.UIElements;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.Profile;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception;
using com.jalvaria.core.exception.rest.annotation;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

//! \brief Class to create post requests.
//! When this class is used it creates a post request to the given path with the given body.
//! When called an request is made with the given settings.
//! Then a method to be executed after the response is done can be given (onSuccessListener) as a parameter.
//! If anything goes wrong the onErrorListener will be executed.
//!
//! An PostRequest has the following workflow:
//! - on success return
//! - on invalid session -> start call is sent. If done we return to step 1
//! - on error -> return an abort dialog. Either player aborts or performs retry
//! - on abort -> we proceed with the on success return
//! - on retry -> go back to step 1
//!

public class PostRequest<ResultClass> where ResultClass : AbstractAppResponseObject
{

    /// <summary>
    /// A generic request class has one static field per closed type, so each result type keeps its
    /// own logger and invalid-session counter.
    /// </summary>
    private static Logger logger = new Logger(typeof(PostRequest<>));

    private string path;
    private object body;
    private Stopwatch spw;
    private MonoBehaviour monoBehaviour;

    // Counts the start calls sent after an invalid session
    private static int invalidSessionCounter = 0;

    // True if the scrollimg history needs to be cleared
    // Is needed because we don't know in time when the response is coming back, if we have to clean or not
    private bool      loseProgress;

    // Should the loading dialogue  be shown on retry
    private bool showLoadingDialogueOnRetry = true;

    /// <summary>
    /// The path is appended to the configured server address. Coroutines run on the immortal object
    /// so that a request survives scene changes.
    /// </summary>
    public PostRequest(object body, string path)
    {
        this.path = Config.serverAddress + path;
        this.body = body;
        this.showLoadingDialogueOnRetry = true;
        monoBehaviour = GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour();
    }

    public PostRequest(object body, string path, bool showLoadingDialogueOnRetry)
    {
        this.path = Config.serverAddress + path;
        this.body = body;
        this.showLoadingDialogueOnRetry = showLoadingDialogueOnRetry;
        monoBehaviour = GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().GetMonoBehaviour();
    }

    /// <summary>
    /// A new WWW object is built on every call, so retries resend the same body with the current
    /// headers. With a null body the request is sent without any data.
    /// </summary>
    public WWW GenerateRequest()
    {
        if (body != null)
        {
            String json = JsonUtils.SerializeObject(body);
            logger.Debug("sending request to " + path + " with content " + json);

            byte[] data = Encoding.UTF8.GetBytes(json);
            return new WWW(path, data, Config.GetHeaders(loseProgress));
        }
        else
        {
            return new WWW(path, null, Config.GetHeaders(loseProgress));
        }
    }

    /// <summary>
    /// The stopwatch is restarted on each attempt, so the logged duration covers only the last try.
    /// </summary>
    public void GetResponse(Action<ResultClass> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
    {
        spw = new Stopwatch();
        spw.Start();
        monoBehaviour.StartCoroutine(WaitForPostRequest(GenerateRequest(), onSuccessListener, onErrorListener));
    }

    private IEnumerator WaitForPostRequest(WWW www, Action<ResultClass> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener)
    {
        yield return www;
        spw.Stop();
        logger.Debug("Request took: " + spw.ElapsedMilliseconds);

        Dictionary<string, string> responseHeaders = www.responseHeaders;
        string timeStampString = string.Empty;
        // The TIMESTAMP header is optional. When it is present it must be a valid long, or the
        // parse throws inside the coroutine.
        responseHeaders.TryGetValue("TIMESTAMP", out timeStampString);

        if (!string.IsNullOrEmpty(timeStampString))
        {
            long backendTimeStamp = long.Parse(timeStampString);
            ActionUtils.SetBackendTimeStamp(backendTimeStamp);
            logger.Verbose("setting backendTimestamp to " + timeStampString);
        }

        // The sending flag is cleared for every non-strict reply, success or error, so that queued
        // non-strict actions can be sent again.
        if (www.url.Contains("non-strict/"))
        {
            PersistencyService.nonStrictActionsSending = false;
        }

        if (www.error == null)
        {
            invalidSessionCounter = 0;
            logger.Debug("WWW Ok!: " + www.text);

            //! \brief Resend non-strict-actions if the player is offline
            //! It can occur that the player is offline and non-strict-actions could not be sent. Therefore the player will not be able to surf through the menus.
            //! To stop this affect the clients resends the non-strict-actions. This means the old copies of the actions will be deleted at this poin.
            //! If the connection is up and the post request was a success the old non-strict-actions will not be needed anymore.
            PersistencyService.DeleteAbstractAppActionFromHardDisk();

            string statusCode = string.Empty;
            responseHeaders.TryGetValue("STATUS", out statusCode);
            // A missing STATUS header is treated as empty, so the response falls through to the
            // normal success path.
            statusCode = statusCode ?? string.Empty;

            logger.Debug("value " + statusCode);
            if (statusCode.Contains("204"))
            {

                //! \brief Guard if response is success but returns no data
                //! We have to return an empty object here because the Rest-Api does not always send data when the response is a success.
                //! Api interface defines
                //!       http 200 OK - respone containts data
                //!      http 204 - respone does not contain data
                //!      http 206 - respone contains partial data
                if (onSuccessListener != null)
                {
                    // On 204 the listener receives a new instance created through the
                    // parameterless constructor of ResultClass, so that type needs such a
                    // constructor.
                    onSuccessListener.Invoke((ResultClass)Activator.CreateInstance(typeof(ResultClass)));
                }
                
            }
            else if (statusCode.Contains("205"))
            {
                logger.Error("SHOULD NOT HAPPEN, CONTACT ROBIN!");
            }
            else if (statusCode.Contains("207"))
            {

                //! \brief Guard if partial data was returned
                //! If this happens something really bad, but yet unhandled, has happend on the Serverside.
                //! Depending on the reason the data is refreshed and an error dialogue is shown.
                logger.Debug("response text: " + www.text);
                // On 207 the body holds an exception description instead of ResultClass, and the
                // success listener is not called here.
                RestExceptionResponseBody exceptionResponseBody = JsonConvert.DeserializeObject<RestExceptionResponseBody>(www.text,
                                                                                                             JsonUtils.GetJsonSerializerSettings());
                if (exceptionResponseBody != null)
                {
                    switch (exceptionResponseBody.reason)
                    {
                        case RestExceptionReason.INCONSISTENT_DATA:
                            // A start call made with repeatLastCall false resets the sync
                            // timestamp to 0, which forces a full data reload.
                            PerformStartCall(onSuccessListener, onErrorListener, false);
                            break;

                        case RestExceptionReason.QUEST_NOT_VALID:
                            PerformQuestsUpdate();
                            break;

                        case RestExceptionReason.ITEM_NOT_VALID:
                            PerformItemsUpdate();
                            break;

                        default:
                            PerformStartCall(onSuccessListener, onErrorListener, false);
                            break;
                    }

                    // After starting the refresh, a raffle dialogue is shown with the bug text.
                    // Its OK button only closes the dialogue.
                    DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.RaffleDialogue);
                    CanvasManager cManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();
                    if (cManager != null)
                    {
                        GameObject activeFullScreenDialogue = cManager.GetActiveFullScreenDialogueObject();
                        if (activeFullScreenDialogue != null)
                        {
                            RaffleDialogueTextModifierScript raffleTextScript = activeFullScreenDialogue.GetComponent<RaffleDialogueTextModifierScript>();
                            if (raffleTextScript != null)
                            {
                                raffleTextScript.ChangeTextForBug();
                            }
                        }
                    }

                    UnityAction action = delegate
                    {
                        logger.Debug("ok!");
                        DisplayFullscreenDialogues.HideFullScreenDialogue();
                    };
                    DisplayFullscreenDialogues.AddOkButtonAction(action);
                }
            }
            else
            {

                // Only a start response updates the sync timestamp, so later start calls ask only
                // for changes since this reply.
                if (!string.IsNullOrEmpty(timeStampString)
                    && typeof(ResultClass).Equals(typeof(StartResponse)))
                {
                    long syncTimeStamp = long.Parse(timeStampString);
                    ApplicationHandler.GetJalvariaApplication().syncTimeStamp = syncTimeStamp;
                    ActionUtils.SetBackendTimeStamp(syncTimeStamp);
                    logger.Verbose("setting SYNCtimestamp to " + syncTimeStamp);
                }

                //! \brief On Success
                //! Returns http code : 200 and 206
                ResultClass abstractAppResponseObject = JsonConvert.DeserializeObject<ResultClass>(www.text,
                                                                                                   JsonUtils.GetJsonSerializerSettings());
                if (onSuccessListener != null)
                {
                    onSuccessListener.Invoke(abstractAppResponseObject);
                }
            }


        }
        else
        {

            logger.Debug("WWW Error: " + www.error);
            // This assumes the error string begins with a three-digit HTTP code. Otherwise the
            // parse fails, statusCode stays 0, and the request takes the no-connection branch. An
            // error shorter than three characters makes Substring throw.
            String statusCodeString = www.error.Substring(0, 3);
            logger.Debug("statusCode " + statusCodeString);
            int statusCode = 0;
            try
            {
                statusCode = int.Parse(statusCodeString);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            String responseText = www.text;
            logger.Debug("responseText " + responseText);

            //! \brief ON ERROR
            //! Checks possible error states that exist and deals with them accordingly.
            //! Error can be processed and there for stop execution.
            //! Error can not be processed and therefore they cannot be handedled by the client.
            //! Errors that stop execution are below. They are identified by its http status code.

            // EXCEPTION: 401 - INVALID SESSION
            if (statusCode == 401) {

                //! \brief Recovery from invalid session exception
                //! If a session error is thrown the client has to send a start call to get a new session. After that the action that has thrown the invalid session is repeated.
                //! If yet another invalid session error is produced the client terminates since its existence cannot be processed anymore.

                if (invalidSessionCounter == 0 && !typeof(ResultClass).Equals(typeof(StartResponse)))
                {
                    invalidSessionCounter++;
                    PerformStartCall(onSuccessListener, onErrorListener, true);
                }
                else
                {
                    PersistencyService.ClearAllLocalData();
                    invalidSessionCounter = 0;
                    UnityEngine.Application.Quit();
                }
            }

                // EXCEPTION: (406) - INVALID VERSION
            else if (statusCode == 406)
            {
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.UpdateDialogue);
            }

                // EXCEPTION: (409) - RETRY
            else if (statusCode == 409)
            {
                // A 409 is retried at once, with no delay and no limit.
                GetResponse(onSuccessListener, onErrorListener);
            }

                // EXCEPTION: 400-410 - DISPLAY EXCEPTION
            else if (statusCode >= 400 && statusCode < 410)
            {
                RestExceptionResponseBody restExceptionResponseBody = JsonConvert.DeserializeObject<RestExceptionResponseBody>(www.text,
                                                                                                                 JsonUtils.GetJsonSerializerSettings());

                logger.Debug("RestExceptionResponseBody Reason " + restExceptionResponseBody.reason);
                // Stored non-strict actions are removed when the server reports it already
                // processed them, so they are not sent twice.
                if (restExceptionResponseBody.processedNonStrict)
                {
                    PersistencyService.DeleteAbstractAppActionFromHardDisk();
                }
                if (onErrorListener != null)
                {
                    onErrorListener.Invoke(restExceptionResponseBody);
                }
            }

                // EXCEPTION: (418) - MAINTENANCE
            else if (statusCode == 418)
            {
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.RaffleDialogue);
                CanvasManager cManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();
                if (cManager != null)
                {
                    GameObject activeFullScreenDialogue = cManager.GetActiveFullScreenDialogueObject();
                    if (activeFullScreenDialogue != null)
                    {
                        RaffleDialogueTextModifierScript raffleTextScript = activeFullScreenDialogue.GetComponent<RaffleDialogueTextModifierScript>();
                        if (raffleTextScript != null)
                        {
                            raffleTextScript.ChangeTextForMaintenance(false);
                        }
                    }
                }

                UnityAction action = delegate
                {
                    logger.Debug("retry!");
                    if (showLoadingDialogueOnRetry) {
                        DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);
                    }
                    GetResponse(onSuccessListener, onErrorListener);
                };
                DisplayFullscreenDialogues.AddOkButtonAction(action);
                

            }

                // EXCEPTION: (428) - USERS ON DIFFERENT DEVICES
            else if (statusCode == 428)
            {
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.OpenSessionDialogue);
                UnityAction actionPositive = delegate
                {
                    logger.Debug("accepted");
                    // Accepting sets loseProgress, which changes the headers on the retry so the
                    // server takes over the session from the other device.
                    loseProgress = true;
                    if (showLoadingDialogueOnRetry)
                    {
                        DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);
                    }
                    GetResponse(onSuccessListener, onErrorListener);
                };
                UnityAction actionNegative = delegate
                {
                    logger.Debug("declined!");
                    DisplayFullscreenDialogues.HideFullScreenDialogue();
                    
                    // Declining only closes the dialogue for anonymous players. A registered
                    // player's app quits.
                    if (!ApplicationHandler.GetJalvariaApplication().player.anonymous) {
                        UnityEngine.Application.Quit();
                    }
                };

                DisplayFullscreenDialogues.AddButtonsActions(actionPositive, actionNegative);
            }

                // EXCEPTION: (503) - SERVICE UNAVAILABLE
            else if (statusCode == 503)
            {
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.RaffleDialogue);
                CanvasManager cManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();
                if (cManager != null)
                {
                    GameObject activeFullScreenDialogue = cManager.GetActiveFullScreenDialogueObject();
                    if (activeFullScreenDialogue != null)
                    {
                        RaffleDialogueTextModifierScript raffleTextScript = activeFullScreenDialogue.GetComponent<RaffleDialogueTextModifierScript>();
                        if (raffleTextScript != null)
                        {
                            logger.Debug("Changing text in raffleDialogue for Maintenance");
                            raffleTextScript.ChangeTextForMaintenance(true);
                        }
                    }
                }

                UnityAction action = delegate
                {
                    logger.Debug("retry!");
                    if (showLoadingDialogueOnRetry)
                    {
                        DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);
                    }
                    GetResponse(onSuccessListener, onErrorListener);
                };
                DisplayFullscreenDialogues.AddOkButtonAction(action);
            }

            // EXCEPTION: NO INTERNET CONNECTION
            else
            {

                // If we are sending a non strict request we should not show a retry Dialog
                if (this.body != null && this.body.GetType().Equals(typeof(NonStrictRequest)))
                {
                    yield break;
                }

                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.RetryDialogue);
                UnityAction action = delegate
                {
                    logger.Debug("retry!");
                    if (showLoadingDialogueOnRetry)
                    {
                        DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);
                    } else
                    {
                        DisplayFullscreenDialogues.HideFullScreenDialogue();

                    }
                    GetResponse(onSuccessListener, onErrorListener);
                };
                DisplayFullscreenDialogues.AddOkButtonAction(action);

                //! This means a really bad error happend
                //! in the reply and I don't know what happend
                logger.Warn("Error statuscode: " + statusCode);
                // The dialogue is shown first, so the active dialogue object found here is the
                // retry dialogue whose text gets changed.
                CanvasManager cManager = GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>();
                if (cManager != null)
                {
                    GameObject activeFullScreenDialogue = cManager.GetActiveFullScreenDialogueObject();
                    if (activeFullScreenDialogue != null)
                    {
                        RetryDialogTextModifierScript retryTextScript = activeFullScreenDialogue.GetComponent<RetryDialogTextModifierScript>();
                        if (retryTextScript != null)
                        {
                            // True if its an SSL problem - due to HTTPS/SSL we need a different text for the retry Dialogue
                            if (www.error.Contains("SSLHandshakeException"))
                            {
                                logger.Warn("SSL Exception");
                                logger.Debug("Changing text in retryDialogue for SSLerror");
                                retryTextScript.ChangeTextForSSL(true);

                            }
                            else
                            {
                                retryTextScript.ChangeTextForSSL(false);
                            }

                            // Set the details to display detailed description about the exception
                            retryTextScript.detailString = www.error;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// If repeatLastCall is true, the original body's action gets the new session id copied in
    /// through reflection and is sent again. If the body has no action or sessionId property, the
    /// call is only logged and not repeated.
    /// </summary>
    private void PerformStartCall(Action<ResultClass> onSuccessListener, Action<RestExceptionResponseBody> onErrorListener, bool repeatLastCall)
    {
        StartRequest startRequest = new StartRequest();
        StartAction startAction = new StartAction();
        // Without a repeat the sync timestamp is reset to 0, so the start response carries the
        // full data set.
        if (!repeatLastCall)
        {
            ApplicationHandler.GetJalvariaApplication().syncTimeStamp = 0L;
        }

        startAction.syncTimestamp = ApplicationHandler.GetJalvariaApplication().syncTimeStamp;
        ActionService.FillCommonFieldsInAction(startAction);

        startRequest.action = startAction;

        StartTask task = new StartTask(startRequest);
        NetworkService.ExecuteTask<StartResponse>(
            task,
            delegate (StartResponse startResponse)
            {
                ApplicationHandler.HandleStartResponse(startResponse);
                if (repeatLastCall)
                {
                    try
                    {
                        PropertyInfo actionProperty = body.GetType().GetProperty("action");
                        if (actionProperty != null)
                        {
                            PropertyInfo sessionIdProperty = actionProperty.PropertyType.GetProperty("sessionId");
                            object actionObject = actionProperty.GetValue(body, null);
                            if (sessionIdProperty != null && actionObject != null)
                            {

                                sessionIdProperty.SetValue(actionObject, startResponse.appSession.sessionId, null);
                                GetResponse(onSuccessListener, onErrorListener);
                            }
                            else
                            {
                                logger.Error("sessionIdProperty or actionObject was null!");
                            }
                        }
                        else
                        {
                            logger.Error("actionProperty was null!");
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Error("Changing sessionId in previous call failed! " + e.Message);
                    }
                }
            },
            null);
    }


    private void PerformQuestsUpdate()
    {
        QuestUpdateTask task = new QuestUpdateTask();
        task.ExecuteTask(
        delegate (QuestsResponse questsResponse)
        {
            // The quest list is replaced and then saved so the refreshed state persists across
            // restarts.
            ApplicationHandler.GetJalvariaApplication().quests = questsResponse.quests;
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();
        });
    }

    private void PerformItemsUpdate()
    {
        ItemUpdateTask task = new ItemUpdateTask();
        task.ExecuteTask(
        delegate (ItemsResponse itemsResponse)
        {
            ApplicationHandler.UpdateItems(itemsResponse.items);
            ApplicationHandler.SaveJalvariaApplicationToHardDisk();
        }
        );
    }
}
