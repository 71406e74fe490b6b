// Stand-in for the MiniJSON helper: JSON text to and from Hashtable, ArrayList, double, string,
// bool and null, handed on to System.Text.Json. Text that does not parse decodes to null.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public static class MiniJSON
{
    public static object jsonDecode(string json)
    {
        if (json == null) return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
        }
        catch (JsonException) { return null; }
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable h = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Convert(p.Value);
                return h;
            case JsonValueKind.Array:
                ArrayList a = new ArrayList();
                foreach (JsonElement x in e.EnumerateArray()) a.Add(Convert(x));
                return a;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    public static string jsonEncode(object json)
    {
        MemoryStream ms = new MemoryStream();
        using (Utf8JsonWriter w = new Utf8JsonWriter(ms)) Write(w, json);
        return Encoding.UTF8.GetString(ms.ToArray());
    }

    static void Write(Utf8JsonWriter w, object v)
    {
        if (v == null) w.WriteNullValue();
        else if (v is string) w.WriteStringValue((string)v);
        else if (v is bool) w.WriteBooleanValue((bool)v);
        else if (v is IDictionary)
        {
            w.WriteStartObject();
            foreach (DictionaryEntry p in (IDictionary)v) { w.WritePropertyName(p.Key.ToString()); Write(w, p.Value); }
            w.WriteEndObject();
        }
        else if (v is IEnumerable)
        {
            w.WriteStartArray();
            foreach (object x in (IEnumerable)v) Write(w, x);
            w.WriteEndArray();
        }
        else if (v is IConvertible && !(v is char) && !(v is Enum) && ((IConvertible)v).GetTypeCode() >= TypeCode.SByte && ((IConvertible)v).GetTypeCode() <= TypeCode.Decimal)
            w.WriteNumberValue(System.Convert.ToDouble(v));
        else w.WriteStringValue(v.ToString());
    }
}
