// Stands in for Facebook's social graph server behind the FB stand-in. The graph is fb.json in the data folder:
// "user" {id, first_name[, name], score, achievements, photos}, "friends" [{id, name/first_name, installed, score}],
// "requests", "posts", "invites" sent, and "session" (the permissions of the device's access token while logged
// in). No file means one user "Player" with no friends. Every answer is computed from it; changes are written back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Facebook.Unity
{
    static class GraphServer
    {
        static readonly JsonSerializerOptions sRaw = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonSerializerOptions sFile = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true };
        const string NoToken = "An active access token must be used to query information about the current user.";

        static string StorePath { get { return Path.Combine(EngineHost.DataPath, "fb.json"); } }

        static JsonObject Load()
        {
            var aStore = File.Exists(StorePath) ? JsonNode.Parse(File.ReadAllText(StorePath)).AsObject() : new JsonObject();
            if (aStore["user"] != null)
                return aStore;
            // A user id of 15 digits made from this machine's name, so the same device keeps the same user.
            ulong aHash = 14695981039346656037;
            foreach (char c in Environment.MachineName) aHash = (aHash ^ c) * 1099511628211;
            aStore["user"] = new JsonObject { ["id"] = (100000000000000 + aHash % 900000000000000).ToString(), ["first_name"] = "Player" };
            Save(aStore);
            return Load();
        }

        static void Save(JsonObject pStore)
        {
            Directory.CreateDirectory(EngineHost.DataPath);
            File.WriteAllText(StorePath, pStore.ToJsonString(sFile));
        }

        static JsonArray List(JsonObject pOwner, string pKey)
        {
            if (pOwner[pKey] == null) pOwner[pKey] = new JsonArray();
            return pOwner[pKey].AsArray();
        }

        static List<string> Strings(JsonNode pArray)
        {
            return pArray == null ? null : pArray.AsArray().Select(s => (string)s).ToList();
        }

        static JsonArray Array(IEnumerable<string> pItems)
        {
            return new JsonArray(pItems.Select(s => (JsonNode)s).ToArray());
        }

        static string Name(JsonNode pPerson) { return (string)pPerson["name"] ?? (string)pPerson["first_name"]; }
        static string FirstName(JsonNode pPerson) { return (string)pPerson["first_name"] ?? Name(pPerson).Split(' ')[0]; }
        static bool Installed(JsonNode pFriend) { return pFriend["installed"] != null && (bool)pFriend["installed"]; }

        /// <summary>
        /// The token's permissions (and its user) while logged in, else null.
        /// </summary>
        internal static List<string> Session(out string pUserId)
        {
            var aStore = Load();
            pUserId = (string)aStore["user"]["id"];
            return Strings(aStore["session"]);
        }

        internal static Result LogIn(IEnumerable<string> pPermissions)
        {
            var aStore = Load();
            var aGranted = Strings(aStore["session"]) ?? new List<string>();
            aGranted.AddRange((pPermissions ?? new string[0]).Where(p => !aGranted.Contains(p)));
            aStore["session"] = Array(aGranted);
            Save(aStore);
            return Answer(new JsonObject { ["user_id"] = (string)aStore["user"]["id"], ["granted_permissions"] = Array(aGranted), ["declined_permissions"] = new JsonArray() });
        }

        internal static void LogOut()
        {
            var aStore = Load();
            aStore.Remove("session");
            Save(aStore);
        }

        internal static Result Api(string pQuery, HttpMethod pMethod, IDictionary<string, string> pForm, Dictionary<string, byte[]> pFiles)
        {
            var aStore = Load();
            var aUser = aStore["user"].AsObject();
            string aUserId = (string)aUser["id"];
            var aSession = Strings(aStore["session"]);
            if (aSession == null)
                return Fail(NoToken, 2500);
            string[] aParts = pQuery.Split('?');
            string aPath = aParts[0].Trim('/');
            var aArgs = (aParts.Length > 1 ? aParts[1] : string.Empty).Split('&').Where(a => a.Contains('='))
                .ToDictionary(a => a.Substring(0, a.IndexOf('=')), a => Uri.UnescapeDataString(a.Substring(a.IndexOf('=') + 1)));
            string aFieldsArg;
            aArgs.TryGetValue("fields", out aFieldsArg);
            // Top-level field names ("user.limit(10)" names "user"), the list limit and the picture size asked.
            var aFields = aFieldsArg == null ? null : aFieldsArg.Split(',').Select(f => f.Split('.', '{')[0]).ToList();
            Match aLimit = Regex.Match(pQuery, @"limit[=(](\d+)");
            int aMax = aLimit.Success ? int.Parse(aLimit.Groups[1].Value) : int.MaxValue;
            Match aWidth = Regex.Match(pQuery, @"width[=(](\d+)"), aHeight = Regex.Match(pQuery, @"height[=(](\d+)");
            int aW = aWidth.Success ? int.Parse(aWidth.Groups[1].Value) : 50, aH = aHeight.Success ? int.Parse(aHeight.Groups[1].Value) : aW;
            bool aPublish = aSession.Contains("publish_actions");
            string aValue;
            switch (pMethod + " " + aPath)
            {
                case "GET me":
                    return Answer(Filter(Person(aUser, aW, aH), aFields ?? new List<string> { "id", "name" }));
                case "GET me/picture":
                    Result aPicture = Answer(new JsonObject { ["data"] = Picture(aUserId, aW, aH) });
                    // The texture is blank at the asked size, unlike the SDK, whose picture
                    // request gives the downloaded profile image in Texture.
                    aPicture.Texture = new Texture2D(aW, aH, TextureFormat.ARGB32, false);
                    return aPicture;
                case "GET app/scores":
                    // The user and the friends who have the game, each with the score last posted, highest first.
                    var aPlayers = new[] { aUser }.Concat(List(aStore, "friends").Where(Installed)).Where(p => p["score"] != null);
                    return Answer(new JsonObject
                    {
                        ["data"] = new JsonArray(aPlayers.OrderByDescending(p => (long)p["score"]).Take(aMax).Select(p => (JsonNode)Filter(new JsonObject
                        {
                            ["score"] = (long)p["score"],
                            ["user"] = new JsonObject { ["id"] = (string)p["id"], ["name"] = Name(p) }
                        }, aFields)).ToArray())
                    });
                // Each entry carries the friend's own id, unlike the real endpoint, which gives an
                // invite token as the id of an invitable friend.
                case "GET me/invitable_friends":
                    return Answer(new JsonObject
                    {
                        ["data"] = new JsonArray(List(aStore, "friends").Where(f => !Installed(f)).Take(aMax)
                            .Select(f => (JsonNode)Filter(Person(f, aW, aH), aFields ?? new List<string> { "id", "name", "picture" })).ToArray())
                    });
                case "POST me/scores":
                    if (!aPublish) return Fail("(#200) Requires extended permission: publish_actions", 200);
                    long aScore;
                    if (pForm == null || !pForm.TryGetValue("score", out aValue) || !long.TryParse(aValue, out aScore)) return Fail("(#100) score must be an integer", 100);
                    aUser["score"] = aScore;
                    Save(aStore);
                    return Answer(new JsonObject { ["success"] = true });
                case "POST me/achievements":
                    if (!aPublish) return Fail("(#200) Requires extended permission: publish_actions", 200);
                    if (pForm == null || !pForm.TryGetValue("achievement", out aValue) || string.IsNullOrEmpty(aValue)) return Fail("(#100) The parameter achievement is required", 100);
                    var aAchievements = List(aUser, "achievements");
                    if (Strings(aAchievements).Contains(aValue)) return Fail("(#3501) User is already associated to the achievement", 3501);
                    aAchievements.Add(aValue);
                    Save(aStore);
                    return Answer(new JsonObject { ["success"] = true });
                case "POST me/photos":
                    if (!aPublish) return Fail("(#200) Requires extended permission: publish_actions", 200);
                    byte[] aImage = null;
                    if (pFiles == null || !pFiles.TryGetValue("image", out aImage) && !pFiles.TryGetValue("source", out aImage)) return Fail("(#324) Requires upload file", 324);
                    var aPhotos = List(aUser, "photos");
                    string aPhotoId = aUserId + "_photo" + (aPhotos.Count + 1);
                    aPhotos.Add(new JsonObject { ["id"] = aPhotoId, ["bytes"] = aImage.Length });
                    Save(aStore);
                    return Answer(new JsonObject { ["id"] = aPhotoId, ["post_id"] = aUserId + "_" + aPhotoId });
            }
            return Fail("Unknown path components: /" + aPath, 2500);
        }

        /// <summary>
        /// The request dialog: the stand-in user sends to the friends named in to (entries may hold several ids
        /// joined by commas), or, when none is named, picks every friend not excluded, up to maxRecipients.
        /// </summary>
        internal static Result AppRequest(string pMessage, IEnumerable<string> pTo, IEnumerable<string> pExclude, int? pMax, string pData, string pTitle)
        {
            var aStore = Load();
            if (aStore["session"] == null) return Fail(NoToken, 2500);
            var aFriends = List(aStore, "friends").Select(f => (string)f["id"]).ToList();
            var aNamed = (pTo ?? new string[0]).SelectMany(t => (t ?? string.Empty).Split(',')).Select(t => t.Trim()).Where(t => t.Length > 0).ToList();
            var aTo = aNamed.Count > 0 ? aFriends.Where(aNamed.Contains).ToList()
                : aFriends.Where(f => pExclude == null || !pExclude.Contains(f)).Take(pMax > 0 ? pMax.Value : int.MaxValue).ToList();
            if (aTo.Count == 0) return Cancelled();
            var aRequests = List(aStore, "requests");
            string aId = "request" + (aRequests.Count + 1);
            aRequests.Add(new JsonObject { ["id"] = aId, ["to"] = Array(aTo), ["message"] = pMessage, ["data"] = pData, ["title"] = pTitle });
            Save(aStore);
            return Answer(new JsonObject { ["request"] = aId, ["to"] = Array(aTo), ["did_complete"] = true });
        }

        internal static Result FeedShare(string pToId, Uri pLink, string pName, string pCaption, string pDescription, Uri pPicture, string pSource)
        {
            var aStore = Load();
            if (aStore["session"] == null) return Fail(NoToken, 2500);
            var aPosts = List(aStore, "posts");
            string aId = (string)aStore["user"]["id"] + "_post" + (aPosts.Count + 1);
            aPosts.Add(new JsonObject
            {
                ["id"] = aId, ["to"] = string.IsNullOrEmpty(pToId) ? (string)aStore["user"]["id"] : pToId, ["link"] = pLink == null ? null : pLink.ToString(),
                ["name"] = pName, ["caption"] = pCaption, ["description"] = pDescription, ["picture"] = pPicture == null ? null : pPicture.ToString(), ["source"] = pSource
            });
            Save(aStore);
            return Answer(new JsonObject { ["post_id"] = aId, ["did_complete"] = true });
        }

        /// <summary>
        /// The app invite dialog: the stand-in user invites every friend who does not have the game.
        /// </summary>
        internal static Result AppInvite(Uri pAppLink, Uri pPreview)
        {
            var aStore = Load();
            if (aStore["session"] == null) return Fail(NoToken, 2500);
            var aTo = List(aStore, "friends").Where(f => !Installed(f)).Select(f => (string)f["id"]).ToList();
            if (aTo.Count == 0) return Cancelled();
            List(aStore, "invites").Add(new JsonObject { ["app_link"] = pAppLink.ToString(), ["preview_image"] = pPreview == null ? null : pPreview.ToString(), ["to"] = Array(aTo) });
            Save(aStore);
            return Answer(new JsonObject { ["to"] = Array(aTo), ["did_complete"] = true });
        }

        static JsonObject Person(JsonNode pPerson, int pWidth, int pHeight)
        {
            return new JsonObject
            {
                ["id"] = (string)pPerson["id"], ["first_name"] = FirstName(pPerson), ["name"] = Name(pPerson),
                ["picture"] = new JsonObject { ["data"] = Picture((string)pPerson["id"], pWidth, pHeight) }
            };
        }

        static JsonObject Picture(string pId, int pWidth, int pHeight)
        {
            // Every picture is reported as a silhouette here, whatever the person has set, unlike
            // the real Graph API, which says whether a profile picture is set.
            return new JsonObject
            {
                ["url"] = "https://graph.facebook.com/" + pId + "/picture?width=" + pWidth + "&height=" + pHeight,
                ["width"] = pWidth, ["height"] = pHeight, ["is_silhouette"] = true
            };
        }

        static JsonObject Filter(JsonObject pNode, List<string> pFields)
        {
            if (pFields != null)
                foreach (var aKey in pNode.Select(p => p.Key).Where(k => !pFields.Contains(k)).ToList()) pNode.Remove(aKey);
            return pNode;
        }

        static Result Answer(JsonObject pAnswer)
        {
            string aRaw = pAnswer.ToJsonString(sRaw);
            return new Result { RawResult = aRaw, ResultDictionary = (Dictionary<string, object>)ToObject(JsonNode.Parse(aRaw)) };
        }

        static Result Fail(string pMessage, int pCode)
        {
            Debug.Log("Facebook: " + pMessage);
            Result aResult = Answer(new JsonObject { ["error"] = new JsonObject { ["message"] = pMessage, ["type"] = "OAuthException", ["code"] = pCode } });
            aResult.Error = pMessage;
            return aResult;
        }

        static Result Cancelled() { return Answer(new JsonObject { ["cancelled"] = true, ["did_complete"] = false }); }

        static object ToObject(JsonNode pNode)
        {
            if (pNode is JsonObject)
                return pNode.AsObject().ToDictionary(p => p.Key, p => ToObject(p.Value));
            if (pNode is JsonArray)
                return pNode.AsArray().Select(ToObject).ToList();
            if (pNode == null)
                return null;
            long aLong;
            switch (pNode.GetValueKind())
            {
                case JsonValueKind.String: return (string)pNode;
                case JsonValueKind.Number: return pNode.AsValue().TryGetValue(out aLong) ? aLong : (object)(double)pNode;
                default: return (bool)pNode;
            }
        }
    }
}
