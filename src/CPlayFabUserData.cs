/*
 * Keeps a player's key-value data as one JSON object, saves it to PlayerPrefs under a fixed key,
 * and syncs it with PlayFab user data under the single "UserData" key. Initialize loads the saved
 * copy, and each typed setter changes the object and writes it straight back to PlayerPrefs.
 * Upload methods send the whole printed object. Download methods replace the in-memory object with
 * the server's "UserData" value, then save it locally. Server calls read the PlayFab id and login
 * flag from CPlayFabHelper.Instance, so that helper must be set up first.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

[System.Serializable]
public class CPlayFabUserData
{
    /// <summary>
    /// Reading prints mJsonData back to text. Writing parses the text into a new object and keeps
    /// the raw string in _JsonDataStr, so both fields change together only when set through this
    /// property.
    /// </summary>
    private string MyJsonData
    {
        get
        {
            return mJsonData.Print();
        }
        set{
            mJsonData = new JSONObject(value);
            _JsonDataStr = value;
        }
    }

    /// <summary>
    /// Text copy of the data, updated only by the MyJsonData setter, GetLocal and SetLocal, not
    /// when mJsonData is changed directly.
    /// </summary>
    public string _JsonDataStr;
    /// <summary>
    /// Starts as an empty object, so getters and setters work even before Initialize runs.
    /// </summary>
    public JSONObject mJsonData = new JSONObject(JSONObject.Type.OBJECT);

    public void Initialize()
    {
        GetLocal();
    }

    /// <summary>
    /// Resets to an empty object first, so a missing PlayerPrefs entry gives empty data instead of
    /// keeping earlier contents.
    /// </summary>
    void GetLocal (){
        mJsonData = new JSONObject(JSONObject.Type.OBJECT);
        if (PlayerPrefs.HasKey("CPlayFabUserData"))
        {
            // Parses directly rather than through MyJsonData, so _JsonDataStr is filled on the
            // next line from the re-printed text.
            mJsonData = new JSONObject(PlayerPrefs.GetString("CPlayFabUserData"));
            _JsonDataStr = MyJsonData;
        }
    }

    /// <summary>
    /// Every typed setter calls this, so each single change is written to PlayerPrefs at once.
    /// </summary>
    void SetLocal (){
        PlayerPrefs.SetString("CPlayFabUserData",MyJsonData);
        _JsonDataStr = MyJsonData;
    }

    /// <summary>
    /// Sends the whole object as one string value. When not logged in, it reports false and sends
    /// no request. On a reply, the callback runs before the local save.
    /// </summary>
    public void SetUserData(Action<bool> completed){
        if (CPlayFabHelper.Instance._IsLoggedIn)
        {
            var request = new UpdateUserDataRequest { 
                Data = new Dictionary<string,string>
                {
                    {"UserData", MyJsonData}
                }
            };
            PlayFabClientAPI.UpdateUserData(request, (result) => { 
                if(completed != null) completed(true);
                SetSyncCompleted(true);
            }, (error) => { 
                if(completed != null) completed(false); 
                SetSyncCompleted(false);
            });
        }
        else
        {
            if(completed != null) completed(false);
        }
    }

    /// <summary>
    /// Requests all keys (Keys = null) for the stored PlayFab id. Only the "UserData" entry
    /// replaces local data; other entries are just logged. The result counts as success even when
    /// the server has no data, and then the local object is kept and saved again. Failure passes
    /// PlayFab's error message on.
    /// </summary>
    public void GetUserData(Action<bool,string> completed){
        if (CPlayFabHelper.Instance._IsLoggedIn)
        {
            var request = new GetUserDataRequest { 
                PlayFabId = CPlayFabHelper.Instance._PlayFabId, 
                Keys = null 
            };
            PlayFabClientAPI.GetUserData(request, (result) => {
                if (result.Data == null || result.Data.Count == 0){
                    if(result.Data == null){ Debug.Log("Null"); }
                    else { Debug.Log("Empty"); }
                }else{
                    foreach (var eachData in result.Data){
                        Debug.Log(eachData.Key);
                        Debug.Log(eachData.Value.Value);
                        if(eachData.Key == "UserData") {
                            // Assigning through the property re-parses the string and updates
                            // _JsonDataStr too.
                            MyJsonData = eachData.Value.Value;
                        }
                    }
                }
                if(completed != null) completed(true,null);
                GetSyncCompleted(true);
                }, (error) => {
                if(completed != null) completed(false,error.ErrorMessage); 
                GetSyncCompleted(false);
                });
        }
        else
        {
            if(completed != null) completed(false,"login failed"); 
        }
    }

    /// <summary>
    /// On success, it writes the current object to PlayerPrefs. On failure, it leaves the stored
    /// local copy untouched.
    /// </summary>
    void SetSyncCompleted(bool completed){

        if(completed){
            PlayerPrefs.SetString("CPlayFabUserData",MyJsonData);
            Debug.Log("Send Success");
        }else{
            Debug.Log("Sync failed maintaining local data");
        }
    }

    /// <summary>
    /// After a download, success saves whatever is in memory. That is the server copy if "UserData"
    /// was found, or the unchanged local data if it was not.
    /// </summary>
    void GetSyncCompleted(bool completed){

        if(completed){
            PlayerPrefs.SetString("CPlayFabUserData",MyJsonData);
        }else{
            Debug.Log("Sync failed maintaining local data");
        }
    }

    /// <summary>
    /// Overwrites the field if it exists, else adds it, then saves locally. For example,
    /// SetIntForKey("level", 3) called twice leaves a single "level" field holding 3.
    /// </summary>
    public void SetBoolForKey(string pKey , bool pValue){
        if(mJsonData.HasField(pKey)){
            mJsonData.SetField(pKey,pValue);
        }else{
            mJsonData.AddField(pKey,pValue);
        }
        SetLocal();
    }

    public void SetIntForKey(string pKey , int pValue){
        if(mJsonData.HasField(pKey)){
            mJsonData.SetField(pKey,pValue);
        }else{
            mJsonData.AddField(pKey,pValue);
        }
        SetLocal();
    }

    public void SetFloatForKey(string pKey , float pValue){
        if(mJsonData.HasField(pKey)){
            mJsonData.SetField(pKey,pValue);
        }else{
            mJsonData.AddField(pKey,pValue);
        }
        SetLocal();
    }

    public void SetStringForKey(string pKey , string pValue){
        if(mJsonData.HasField(pKey)){
            mJsonData.SetField(pKey,pValue);
        }else{
            mJsonData.AddField(pKey,pValue);
        }
        SetLocal();
    }

    /// <summary>
    /// Parses pValue so it is stored as a nested JSON value rather than a quoted string.
    /// GetJSONStringForKey reads it back only if it parsed to an object.
    /// </summary>
    public void SetJSONStringForKey(string pKey , string pValue){
        if(mJsonData.HasField(pKey)){
            var tempJson = new JSONObject(pValue);
            mJsonData.SetField(pKey,tempJson);
        }else{
            var tempJson = new JSONObject(pValue);
            mJsonData.AddField(pKey,tempJson);
        }
        SetLocal();
    }

    /// <summary>
    /// A missing key and a wrong type both return the default (false here, 0, 0f or an empty string
    /// in the other getters). A wrong type also logs a warning.
    /// </summary>
    public bool GetBoolForKey(string pKey){
        bool returnValue = false;

        var data = mJsonData.GetField(pKey);

        if(data != null){
            if(data.type == JSONObject.Type.BOOL){
                returnValue = data.b;
            }else{
                Debug.LogWarning("Accessing Nonsimilar Json Object");
            }
        }
        return returnValue;
    }

    public int GetIntForKey(string pKey){
        int returnValue = 0;

        var data = mJsonData.GetField(pKey);

        if(data != null){
            if(data.type == JSONObject.Type.NUMBER){
                // The cast truncates toward zero, so a stored 2.9 returns 2 and -2.9 returns -2.
                returnValue = (int)data.n;
            }else{
                Debug.LogWarning("Accessing Nonsimilar Json Object");
            }
        }
        return returnValue;
    }

    public float GetFloatForKey(string pKey){
        float returnValue = 0f;

        var data = mJsonData.GetField(pKey);

        if(data != null){
            if(data.type == JSONObject.Type.NUMBER){
                returnValue = data.n;
            }else{
                Debug.LogWarning("Accessing Nonsimilar Json Object");
            }
        }
        return returnValue;
    }

    public string GetStringForKey(string pKey){
        string returnValue = string.Empty;

        var data = mJsonData.GetField(pKey);

        if(data != null){
            if(data.type == JSONObject.Type.STRING){
                returnValue = data.str;
            }else{
                Debug.LogWarning("Accessing Nonsimilar Json Object");
            }
        }
        return returnValue;
    }

    public string GetJSONStringForKey(string pKey){
        string returnValue = string.Empty;

        var data = mJsonData.GetField(pKey);

        if(data != null){
            // Only objects match, so a stored array or string yields an empty string plus a
            // warning.
            if(data.type == JSONObject.Type.OBJECT){
                returnValue = data.Print();
            }else{
                Debug.LogWarning("Accessing Nonsimilar Json Object");
            }
        }
        return returnValue;
    }

    public bool HasKey(string pKey){
        return mJsonData.HasField(pKey);
    }

    /// <summary>
    /// Checks the server without a login check and without changing local data. It gives true only
    /// if "UserData" parses into an object with at least one key. No data, an empty object or a
    /// failed request all give false.
    /// </summary>
    public void IsDataAvailableOnline(Action<bool> IsAvailable){
        
            var request = new GetUserDataRequest { 
                PlayFabId = CPlayFabHelper.Instance._PlayFabId, 
                Keys = null 
            };
            PlayFabClientAPI.GetUserData(request, (result) => {
                bool returnValue = false;
                
                if (result.Data == null || result.Data.Count == 0){
                    returnValue = false;                     
                }else{
                    foreach (var eachData in result.Data){
                        
                        if(eachData.Key == "UserData") {
                            
                            JSONObject pJson = new JSONObject(eachData.Value.Value);
                            // Counts as available when the stored object has at least one key.
                            if(pJson.keys.Count > 0){
                                 returnValue = true;
                            }
                        }
                    }
                }
                IsAvailable(returnValue);
                }, (error) => {
                    IsAvailable(false); 
                });
        
    }

    /// <summary>
    /// Same download as GetUserData, but with no login check and only a bool result. Server data,
    /// if present, overwrites the local copy.
    /// </summary>
    public void Restore(Action<bool> completed){

        var request = new GetUserDataRequest { 
            PlayFabId = CPlayFabHelper.Instance._PlayFabId, 
            Keys = null 
        };
            
        PlayFabClientAPI.GetUserData(request, (result) => {
            if (result.Data == null || result.Data.Count == 0){
                if(result.Data == null){ Debug.Log("Null"); }
                else { Debug.Log("Empty"); }
            }else{
                foreach (var eachData in result.Data){
                    if(eachData.Key == "UserData") {
                        MyJsonData = eachData.Value.Value;
                    }
                }
            }
            if(completed != null) completed(true);
            GetSyncCompleted(true);
        }, (error) => {
            if(completed != null) completed(false); 
            GetSyncCompleted(false);
        });
    }

    /// <summary>
    /// Same upload as SetUserData, but with no login check.
    /// </summary>
    public void Continue(Action<bool> completed){
        var request = new UpdateUserDataRequest { 
            Data = new Dictionary<string,string>
            {
                {"UserData", MyJsonData}
            }
        };

        PlayFabClientAPI.UpdateUserData(request, (result) => { 
            if(completed != null) completed(true);
            SetSyncCompleted(true);
        }, (error) => { 
            if(completed != null) completed(false); 
            SetSyncCompleted(false);
        });
    }

    /// <summary>
    /// Upload with a login check that reports fixed status strings instead of PlayFab's error
    /// message.
    /// </summary>
    public void SyncDataToServer(Action<bool,string> completed){

        if (CPlayFabHelper.Instance._IsLoggedIn)
        {
            var request = new UpdateUserDataRequest { 
                Data = new Dictionary<string,string>
                {
                    {"UserData", MyJsonData}
                }
            };

            PlayFabClientAPI.UpdateUserData(request, (result) => { 
                if(completed != null) completed(true,"success");
                SetSyncCompleted(true);
            }, (error) => { 
                if(completed != null) completed(false,"failed"); 
                SetSyncCompleted(false);
            });
        }else{
            if(completed != null) completed(false,"Failed to sync data , Not Logged In");
        }

    }

    /// <summary>
    /// Same download and save steps as Restore.
    /// </summary>
    public void SyncDataFromServer(Action<bool> completed){
        
            var request = new GetUserDataRequest { 
                PlayFabId = CPlayFabHelper.Instance._PlayFabId, 
                Keys = null 
            };

            PlayFabClientAPI.GetUserData(request, (result) => {
                if (result.Data == null || result.Data.Count == 0){
                    if(result.Data == null){ Debug.Log("Null"); }
                    else { Debug.Log("Empty"); }
                }else{
                    foreach (var eachData in result.Data){
                        if(eachData.Key == "UserData") {
                            MyJsonData = eachData.Value.Value;
                        }
                    }
                }
                if(completed != null) completed(true);
                GetSyncCompleted(true);
                }, (error) => {
                if(completed != null) completed(false); 
                GetSyncCompleted(false);
                });
    }
}
