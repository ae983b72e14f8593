// Stands in for the JSONObject library for Unity (class JSONObject), rebuilt on System.Text.Json with the
// members src/ calls: parse, Print, Clear, HasField, GetField, AddField/SetField, type, b, n, str, keys, list.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public bool b;
    public float n;
    public string str;
    public List<string> keys;
    public List<JSONObject> list;

    public JSONObject()
    {
    }

    public JSONObject(Type t)
    {
        type = t;
        if (t == Type.OBJECT || t == Type.ARRAY)
        {
            list = new List<JSONObject>();
            keys = t == Type.OBJECT ? new List<string>() : null;
        }
    }

    /// <summary>
    /// Text that is not JSON gives a NULL object, as an empty saved string does.
    /// </summary>
    public JSONObject(string json)
    {
        if (string.IsNullOrEmpty(json))
            return;
        try
        {
            using (var aDoc = JsonDocument.Parse(json))
                Load(aDoc.RootElement);
        }
        catch (JsonException)
        {
        }
    }

    JSONObject(JsonElement pElement)
    {
        Load(pElement);
    }

    void Load(JsonElement pElement)
    {
        switch (pElement.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT; keys = new List<string>(); list = new List<JSONObject>();
                foreach (var aProp in pElement.EnumerateObject()) { keys.Add(aProp.Name); list.Add(new JSONObject(aProp.Value)); }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY; list = new List<JSONObject>();
                foreach (var aItem in pElement.EnumerateArray()) list.Add(new JSONObject(aItem));
                break;
            case JsonValueKind.String: type = Type.STRING; str = pElement.GetString(); break;
            case JsonValueKind.Number: type = Type.NUMBER; n = (float)pElement.GetDouble(); break;
            case JsonValueKind.True:
            case JsonValueKind.False: type = Type.BOOL; b = pElement.GetBoolean(); break;
        }
    }

    public string Print()
    {
        var aStream = new MemoryStream();
        using (var aWriter = new Utf8JsonWriter(aStream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            Write(aWriter);
        return Encoding.UTF8.GetString(aStream.ToArray());
    }

    void Write(Utf8JsonWriter pWriter)
    {
        switch (type)
        {
            case Type.OBJECT:
                pWriter.WriteStartObject();
                for (int i = 0; i < keys.Count; i++) { pWriter.WritePropertyName(keys[i]); list[i].Write(pWriter); }
                pWriter.WriteEndObject();
                break;
            case Type.ARRAY:
                pWriter.WriteStartArray();
                foreach (var aItem in list) aItem.Write(pWriter);
                pWriter.WriteEndArray();
                break;
            case Type.STRING: pWriter.WriteStringValue(str); break;
            case Type.NUMBER: pWriter.WriteNumberValue(n); break;
            case Type.BOOL: pWriter.WriteBooleanValue(b); break;
            default: pWriter.WriteNullValue(); break;
        }
    }

    /// <summary>
    /// Leaves a NULL object with no fields, which prints as null.
    /// </summary>
    public void Clear()
    {
        type = Type.NULL;
        if (list != null) list.Clear();
        if (keys != null) keys.Clear();
        str = string.Empty;
        n = 0;
        b = false;
    }

    public JSONObject GetField(string name)
    {
        int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
        return i < 0 ? null : list[i];
    }

    public bool HasField(string name)
    {
        return GetField(name) != null;
    }

    /// <summary>
    /// Adding to anything but an object first turns it into an empty object.
    /// </summary>
    public void AddField(string name, JSONObject obj)
    {
        // An array turned into an object here loses its elements, unlike the library, which keeps
        // them under their indexes as keys; a null obj is also added here, where the library
        // ignores it.
        if (type != Type.OBJECT)
        {
            type = Type.OBJECT;
            keys = new List<string>();
            list = new List<JSONObject>();
        }
        keys.Add(name);
        list.Add(obj);
    }

    public void AddField(string name, bool val) { AddField(name, new JSONObject { type = Type.BOOL, b = val }); }
    public void AddField(string name, int val) { AddField(name, (float)val); }
    public void AddField(string name, float val) { AddField(name, new JSONObject { type = Type.NUMBER, n = val }); }
    public void AddField(string name, string val) { AddField(name, new JSONObject { type = Type.STRING, str = val }); }

    /// <summary>
    /// Replaces the field in place, or adds it when missing.
    /// </summary>
    public void SetField(string name, JSONObject obj)
    {
        // The library removes an existing field and adds it again at the end, so it prints last
        // there, while here it keeps its place.
        int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
        if (i < 0)
            AddField(name, obj);
        else
            list[i] = obj;
    }

    public void SetField(string name, bool val) { SetField(name, new JSONObject { type = Type.BOOL, b = val }); }
    public void SetField(string name, int val) { SetField(name, (float)val); }
    public void SetField(string name, float val) { SetField(name, new JSONObject { type = Type.NUMBER, n = val }); }
    public void SetField(string name, string val) { SetField(name, new JSONObject { type = Type.STRING, str = val }); }
}
