// Stands in for the Facebook SDK for Unity (namespace Facebook.Unity): FB with its login, graph API and
// dialogs, the access token, the result interfaces and Utilities. Every call is answered at once by
// GraphServer from the social graph kept in fb.json in the data folder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST }
    public enum OGActionType { SEND, ASKFOR, TURN }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// True while the device holds an access token (kept in fb.json, so it outlives a restart).
        /// </summary>
        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        // The stand-in user accepts every login dialog: the token then holds the permissions asked for,
        // added to those it already had.
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Answer(callback, GraphServer.LogIn(permissions));
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Answer(callback, GraphServer.LogIn(permissions));
        }

        public static void LogOut()
        {
            GraphServer.LogOut();
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Answer(callback, GraphServer.Api(query, method, formData, null));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            Answer(callback, GraphServer.Api(query, method, null, formData.BinaryData));
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Answer(callback, GraphServer.AppRequest(message, to, excludeIds, maxRecipients, data, title));
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "",
            Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            Answer(callback, GraphServer.FeedShare(toId, link, linkName, linkCaption, linkDescription, picture, mediaSource));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Answer(callback, GraphServer.AppInvite(appLinkUrl, previewImageUrl));
            }
        }

        // The SDK delivers each answer from the engine's message loop: an exception in its callback is logged
        // there and ends that callback alone, so the caller of the request goes on.
        static void Answer<T>(FacebookDelegate<T> pCallback, Result pResult) where T : IResult
        {
            try { if (pCallback != null) pCallback((T)(IResult)pResult); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
        }
    }

    public class AccessToken
    {
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }

        /// <summary>
        /// Null while logged out.
        /// </summary>
        public static AccessToken CurrentAccessToken
        {
            get
            {
                string aUserId;
                List<string> aPermissions = GraphServer.Session(out aUserId);
                return aPermissions == null ? null : new AccessToken { UserId = aUserId, Permissions = aPermissions };
            }
        }
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppInviteResult : IResult { }

    /// <summary>
    /// RawResult is the JSON answer; ResultDictionary is it parsed into Dictionary&lt;string, object&gt;,
    /// List&lt;object&gt;, string, long, double and bool. Error is set on a failed request.
    /// </summary>
    class Result : IGraphResult, ILoginResult, IAppRequestResult, IShareResult, IAppInviteResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public Texture2D Texture { get; set; }
    }

    public static class Utilities
    {
        public static bool TryGetValue<T>(IDictionary<string, object> dictionary, string key, out T value)
        {
            object aValue;
            if (dictionary.TryGetValue(key, out aValue) && aValue is T)
            {
                value = (T)aValue;
                return true;
            }
            value = default(T);
            return false;
        }

        public static string ToCommaSeparateList(IEnumerable<string> list)
        {
            return list == null ? string.Empty : string.Join(",", list);
        }
    }
}
