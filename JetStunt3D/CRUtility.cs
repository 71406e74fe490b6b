/*
 * Reads typed values from a Hashtable by key, substituting a fixed default when the key is absent
 * or maps to null.
 */
using UnityEngine;
using System.Collections;
using System;

public class CRUtility  {

	public static string 	ParseString(Hashtable data, string name)
	{
		if (data[name] != null)
			return (string)data[name];
		return string.Empty;
	}
	
	public static int 	ParseInt(Hashtable data, string name)
	{
		// Numbers and bools are parsed from ToString, so a value with unparseable text throws a
		// FormatException instead of returning the default.
		if (data[name] != null)
			return int.Parse(data[name].ToString());
		return 0;
	}
	
	public static double ParseDouble(Hashtable data, string name)
	{
		if (data[name] != null)
			return double.Parse(data[name].ToString());
		return 0.0;
	}
	
	public static bool 	ParseBool(Hashtable data, string name)
	{
		if (data[name] != null)
			return bool.Parse(data[name].ToString());
		return false;
	}
	
	public static DateTime 	ParseDate(Hashtable data, string name)
	{
		// A missing date yields the current UTC time, not a fixed value; unlike the other parsers,
		// a non-string value throws on the cast.
		if (data[name] != null)
			return DateTime.Parse((string)data[name]);
	    
		return DateTime.UtcNow;
	}
}
