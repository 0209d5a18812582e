using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// The flag tells the handler whether Unity is being shown again or hidden.
    /// </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void InitDelegate();

    /// <summary>
    /// The constraint limits callbacks to result types built on IResult, so Error and Cancelled are
    /// always available.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result)
    where T : IResult;

    /// <summary>
    /// SEND is the zero value, so an unset action type reads as SEND.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// Sends a request to the specified users
        /// </summary>
        SEND,

        /// <summary>
        /// Sends a request to ask the specified users for something
        /// </summary>
        ASKFOR,

        /// <summary>
        /// Sends a request to ask specified users to take their turn
        /// </summary>
        TURN
    }

    /// <summary>
    /// AUTOMATIC is the zero value, so an unset mode reads as AUTOMATIC.
    /// </summary>
    public enum ShareDialogMode
    {
        AUTOMATIC,

        NATIVE,

        WEB,
        FEED
    }

    public interface IShareResult : IResult
    {
        string PostId
        {
            get;
        }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID
        {
            get;
        }

        IEnumerable<string> To
        {
            get;
        }
    }

    public interface IAppLinkResult : IResult
    {
        string Url
        {
            get;
        }

        string TargetUrl
        {
            get;
        }

        string Ref
        {
            get;
        }

        IDictionary<string, object> Extras
        {
            get;
        }
    }

    public interface IGroupCreateResult : IResult
    {
        string GroupId
        {
            get;
        }
    }

    /// <summary>
    /// GET is the zero value and is what an unset method reads as.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Gets the parsed list of objects in the response
        /// </summary>
        IList<object> ResultList
        {
            get;
        }

        /// <summary>
        /// Gets the texture returned from graph call
        /// </summary>
        UnityEngine.Texture2D Texture
        {
            get;
        }
    }

    /// <summary>
    /// The token arrives only through this result, so check Error and Cancelled before reading it.
    /// </summary>
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken
        {
            get;
        }
    }

    public interface IGetDeepLinkResult : IResult
    {
        string DeepLink
        {
            get;
        }
    }

    public interface IResult
    {
        /// <summary>
        /// Gets the error value if any occurred, null otherwise.
        /// </summary>
        string Error
        {
            get;
        }

        /// <summary>
        /// Gets the parsed result dictionary from the response
        /// </summary>
        IDictionary<string, object> ResultDictionary
        {
            get;
        }

        /// <summary>
        /// Gets the raw result from the service response
        /// </summary>
        string RawResult
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the result was cancelled or not.
        /// </summary>
        bool Cancelled
        {
            get;
        }
    }
}
