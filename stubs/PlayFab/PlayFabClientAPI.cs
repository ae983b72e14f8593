// Stands in for the PlayFab client SDK (PlayFabSettings, PlayFabClientAPI, PlayFabError) and the PlayFab
// server behind it: titles, their accounts by custom id, and each account's user data, kept in playfab.json
// in the data folder and written on each change. Callbacks are called at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    public class PlayFabError
    {
        public string ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        class Account
        {
            public string PlayFabId { get; set; }
            public Dictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
        }

        // The session of the last successful login: its title and custom id.
        static string sTitleId, sCustomId;

        static string StorePath { get { return Path.Combine(EngineHost.DataPath, "playfab.json"); } }

        // title id -> custom id -> account
        static Dictionary<string, Dictionary<string, Account>> Load()
        {
            return File.Exists(StorePath) ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, Account>>>(File.ReadAllText(StorePath))
                : new Dictionary<string, Dictionary<string, Account>>();
        }

        static void Save(Dictionary<string, Dictionary<string, Account>> pStore)
        {
            Directory.CreateDirectory(EngineHost.DataPath);
            File.WriteAllText(StorePath, JsonSerializer.Serialize(pStore, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = true }));
        }

        static void Fail(Action<PlayFabError> pErrorCallback, string pMessage)
        {
            Debug.Log("PlayFab: " + pMessage);
            if (pErrorCallback != null) pErrorCallback(new PlayFabError { ErrorMessage = pMessage });
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            string aTitleId = request.TitleId ?? PlayFabSettings.TitleId;
            if (string.IsNullOrEmpty(aTitleId)) { Fail(errorCallback, "Must have PlayFabSettings.TitleId set to call this method"); return; }
            if (string.IsNullOrEmpty(request.CustomId)) { Fail(errorCallback, "Invalid input parameters: CustomId is required"); return; }
            var aStore = Load();
            if (!aStore.ContainsKey(aTitleId)) aStore[aTitleId] = new Dictionary<string, Account>();
            Account aAccount;
            bool aNew = !aStore[aTitleId].TryGetValue(request.CustomId, out aAccount);
            if (aNew)
            {
                if (request.CreateAccount != true) { Fail(errorCallback, "User not found"); return; }
                // A 16-hex-digit id made from the title and custom id, as PlayFab ids look.
                ulong aHash = 14695981039346656037;
                foreach (char c in aTitleId + "/" + request.CustomId) aHash = (aHash ^ c) * 1099511628211;
                aAccount = new Account { PlayFabId = aHash.ToString("X16") };
                aStore[aTitleId][request.CustomId] = aAccount;
                Save(aStore);
            }
            sTitleId = aTitleId;
            sCustomId = request.CustomId;
            if (resultCallback != null) resultCallback(new LoginResult { PlayFabId = aAccount.PlayFabId, NewlyCreated = aNew });
        }

        /// <summary>
        /// Keys = null gives every key. Another player's id gives only their public keys, and every key
        /// written here is private, so that answer is empty.
        /// </summary>
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Account aAccount = SessionAccount(Load());
            if (aAccount == null) { Fail(errorCallback, "Must be logged in to call this method"); return; }
            var aData = new Dictionary<string, UserDataRecord>();
            if (string.IsNullOrEmpty(request.PlayFabId) || request.PlayFabId == aAccount.PlayFabId)
                foreach (var aPair in aAccount.Data)
                    if (request.Keys == null || request.Keys.Contains(aPair.Key)) aData[aPair.Key] = new UserDataRecord { Value = aPair.Value };
            if (resultCallback != null) resultCallback(new GetUserDataResult { Data = aData });
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var aStore = Load();
            Account aAccount = SessionAccount(aStore);
            if (aAccount == null) { Fail(errorCallback, "Must be logged in to call this method"); return; }
            if (request.Data != null)
                foreach (var aPair in request.Data) aAccount.Data[aPair.Key] = aPair.Value;
            Save(aStore);
            if (resultCallback != null) resultCallback(new UpdateUserDataResult());
        }

        static Account SessionAccount(Dictionary<string, Dictionary<string, Account>> pStore)
        {
            Dictionary<string, Account> aAccounts;
            Account aAccount = null;
            if (sTitleId != null && pStore.TryGetValue(sTitleId, out aAccounts)) aAccounts.TryGetValue(sCustomId, out aAccount);
            return aAccount;
        }
    }
}
