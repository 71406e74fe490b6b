using UnityEngine;
using System.Collections;
using RaldeVio;

public class PelteRia_Utility : MonoBehaviour {
    public static ArrayList pelteRiaItemsList;

    private static bool bCached = false;

    public static bool HasCached
    {
        get { return bCached; }
    }

    /// <summary>
    /// Cache App List
    /// </summary>
    public static void CacheApps()
    {
        //if the data is already cached, then don't process
        if (bCached)
            return;

        // The list is reset before the request, so callers see it empty until the reply arrives.
        // Calls made before a successful reply each start another request, because bCached is set
        // only on success.
        pelteRiaItemsList = new ArrayList();

        PelteRia_Campaign campaign = new PelteRia_Campaign();
        campaign.GetAppList(CallbackAppList);
    }

    /// <summary>
    /// Callback for PelteRia Apps
    /// </summary>
    /// <param name="www"></param>
    /// <returns></returns>
    private static int CallbackAppList(WWW www)
    {
        // The list is public, so the callback rebuilds it if it was set to null meanwhile.
        if (pelteRiaItemsList != null)
            pelteRiaItemsList.Clear();
        else
            pelteRiaItemsList = new ArrayList();

        if (www.error == null)
        {
            // Only a JSON array is accepted. Any other shape is logged and leaves bCached false,
            // so the next CacheApps call retries.
            if (!(MiniJSON.jsonDecode(www.text) is ArrayList))
            {
                Debug.Log(www.text);
                return 0;
            }

            //cache the current buffer the next it has 
            bCached = true;

            // The text is decoded a second time here.
            ArrayList list = (ArrayList)MiniJSON.jsonDecode(www.text);
            // Every element must be a JSON object, or the cast to Hashtable in foreach throws.
            foreach (Hashtable table in list)
            {
                PelteRia_App app = new PelteRia_App();
                app.SetData(table);
                pelteRiaItemsList.Add(app);
            }
        }
        else
        {
            Debug.Log(www.error);
        }

        return 0;
    }

	// Parse String
    /// <summary>
    /// Parser for string
    /// </summary>
    /// <param name="data"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string ParseString(Hashtable data, string name)
    {
        // A missing or null key gives an empty string with a warning. A non-string value makes the
        // cast throw.
        if (data[name] != null)
        {
            // Decode the @ sign.
            return ((string)data[name]).Replace("&#x0040;", "@");
        }

        Debug.LogWarning("String : Cannot parse the value of " + name);
        return string.Empty;
    }

    /// <summary>
    /// Parser for integer
    /// </summary>
    /// <param name="data"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static int ParseInt(Hashtable data, string name)
    {
        int dummy;
        // A missing or non-integer value returns 0, indistinguishable from a real zero except by
        // the warning.
        if (data[name] != null && int.TryParse(data[name].ToString(), out dummy))
            return int.Parse(data[name].ToString());

        Debug.LogWarning("Integer : Cannot parse the value of " + name);
        return 0;
    }

    /// <summary>
    /// Parser for string to integer
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int ParseIntFromString(string value)
    {
        int dummy;
        // Null, non-numeric or out-of-range input returns 0.
        if (int.TryParse(value, out dummy))
            return int.Parse(value);

        Debug.LogWarning("Integer : Cannot parse the value of " + value);
        return 0;
    }

    /// <summary>
    /// Parser for double
    /// </summary>
    /// <param name="data"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static double ParseDouble(Hashtable data, string name)
    {
        double dummy;
        if (data[name] != null && double.TryParse(data[name].ToString(), out dummy))
            return double.Parse(data[name].ToString());

        Debug.LogWarning("Double : Cannot parse the value of " + name);
        return 0.0;
    }

    /// <summary>
    /// Parser for boolean
    /// </summary>
    /// <param name="data"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool ParseBool(Hashtable data, string name)
    {
        bool dummy;
        // bool.TryParse accepts "true" or "false" in any case, but not "1" or "0".
        if (data[name] != null && bool.TryParse(data[name].ToString(), out dummy))
            return bool.Parse(data[name].ToString());

        Debug.LogWarning("Boolean : Cannot parse the value of " + name);
        return false;
    }

    /// <summary>
    /// Parser for datetime
    /// </summary>
    /// <param name="data"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static System.DateTime ParseDate(Hashtable data, string name)
    {
        System.DateTime dummy;
        // On failure it falls back to the current UTC time, so a bad date looks like "now".
        // Parsing uses the current culture.
        if (data[name] != null && System.DateTime.TryParse((string)data[name], out dummy))
            return System.DateTime.Parse((string)data[name]);

        Debug.LogWarning("Date : Cannot parse the value of " + name);
        return System.DateTime.UtcNow;
    }

    /// <summary>
    /// Parser for datetime from string
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static System.DateTime ParseDateFromString(string value)
    {
        System.DateTime dummy;
        if (System.DateTime.TryParse(value, out dummy))
            return System.DateTime.Parse(value);

        Debug.LogWarning("Date : Cannot parse the value of " + value);
        return System.DateTime.UtcNow;
    }
}
