// Stand-in for the Facebook SDK for Unity (Facebook.Unity and its MiniJSON): a sign-in and Graph
// service is not rebuilt. It starts logged in as one local player with read permission only and
// answers Graph calls from a table held in this process; every callback is called at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    class Result : IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        /// <summary>
        /// Always false here; the real SDK reports true when the player cancels a dialog.
        /// </summary>
        public bool Cancelled => false;
        public Texture2D Texture { get; set; }
        public IDictionary<string, object> ResultDictionary => string.IsNullOrEmpty(RawResult) ? null : MiniJSON.Json.Deserialize(RawResult) as Dictionary<string, object>;

        public static Result Raw(object body) => new Result { RawResult = JsonSerializer.Serialize(body) };
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class Util
    {
        public static string GetPictureURL(string id, int? width = null, int? height = null) => "/" + id + "/picture?width=" + width + "&height=" + height;
    }

    public static class FB
    {
        // The query FacebookManager.QueryScores makes for the app's scores.
        const string ScoresQuery = "/app/scores?fields=score,user.limit(30)";
        const string PlayerID = "10001";
        static readonly Dictionary<string, string> names = new Dictionary<string, string>();
        static readonly Dictionary<string, int> scores = new Dictionary<string, int>();
        static int posts;

        static FB() => Reset();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// <summary>The starting state: not initialized, the local player logged in with read permission, no scores.</summary>
        public static void Reset()
        {
            IsInitialized = false;
            names.Clear();
            scores.Clear();
            names[PlayerID] = "Player";
            AccessToken.CurrentAccessToken = new AccessToken { Permissions = new[] { "public_profile" } };
        }

        /// <summary>Another player's score in the table, for a test.</summary>
        public static void AddScore(string id, string name, int score)
        {
            names[id] = name;
            scores[id] = score;
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>Grants what it asks.</summary>
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<IResult> callback = null)
        {
            // No login dialog: every permission asked for is added to those held, where the real
            // SDK lets the player decline.
            IEnumerable<string> held = AccessToken.CurrentAccessToken?.Permissions ?? new[] { "public_profile" };
            var granted = held.Union(permissions).ToList();
            AccessToken.CurrentAccessToken = new AccessToken { Permissions = granted };
            callback?.Invoke(Result.Raw(new { granted_permissions = granted }));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null) => callback?.Invoke(Answer(query, method, formData));

        static Result Answer(string query, HttpMethod method, IDictionary<string, string> formData)
        {
            if (!IsLoggedIn) return new Result { Error = "Not logged in" };
            if (method == HttpMethod.GET && query == "/me?fields=first_name")
                return Result.Raw(new { first_name = names[PlayerID], id = PlayerID });
            if (method == HttpMethod.POST && query == "/me/scores")
            {
                if (!AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")) return new Result { Error = "publish_actions is needed" };
                scores[PlayerID] = int.Parse(formData["score"]);
                return Result.Raw(new { success = true });
            }
            if (method == HttpMethod.GET && query == ScoresQuery)
                return Result.Raw(new { data = scores.Select(s => new { score = s.Value, user = new { id = s.Key, name = names[s.Key] } }) });
            if (method == HttpMethod.GET && names.Keys.Any(id => query == Util.GetPictureURL(id, 128, 128)))
                return new Result { RawResult = "", Texture = new Texture2D(128, 128) };
            if (method == HttpMethod.POST && query == "me/feed")
                return Result.Raw(new { id = PlayerID + "_" + ++posts });
            return new Result { Error = "Unsupported query: " + method + " " + query };
        }

        /// <summary>
        /// Ignores every argument and shows no share dialog; the real SDK opens one, which the
        /// player can cancel.
        /// </summary>
        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IResult> callback) =>
            callback?.Invoke(Result.Raw(new { postId = PlayerID + "_" + ++posts }));

        public static class Mobile
        {
            /// <summary>
            /// No invite dialog is shown, unlike the real SDK.
            /// </summary>
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IResult> callback) =>
                callback?.Invoke(Result.Raw(new { didComplete = true }));
        }
    }
}

namespace Facebook.MiniJSON
{
    /// <summary>Hands on to System.Text.Json: objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, numbers long or double.</summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json)) return Convert(document.RootElement);
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
