/*
 * Forwards live tile updates to the matching CyteTro calls, turning a Unity Color into four bytes
 * for iconic tiles. When no color is given, it supplies a fully zeroed one. It builds tile cache
 * paths under Shared/ShellContent, and adds an isostore:/ prefix for the isolated storage form.
 * Image downloads run as coroutines on one shared, persistent "ImageDownloader" object. A static
 * counter tracks the running downloads so that the last one to finish destroys that object.
 */
using System;
using UnityEngine;
using System.Collections;
using NorlaNo;

public class PR_LiveTileHelper : MonoBehaviour {

	public static void UpdateFlipTileData ( string title, int count, string backTitle, 
	                                       string backContent,string wideBackContent,
	                                       string smallBackgroundURL = null, 
	                                       string backgroundURL = null, 
	                                       string wideBackgroundURL = null,
	                                       string backBackgroundURL = null, 
	                                       string wideaBackBackgroundURL= null ) 
	{
		CyteTro.UpdateFlipTileData ( title, count, backTitle, backContent, wideBackContent,
		                                  smallBackgroundURL, backgroundURL, wideBackgroundURL,
		                                  backBackgroundURL, wideaBackBackgroundURL ) ;
	}

	public static void UpdateIconicTileData(	string a_Title, int a_Count, 
		                                    string a_WideContent1, string a_WideContent2, string a_WideContent3, 
	                                        Color a_BackgroundColor,
		                                    string a_SmallImageURL = null, string a_ImageURL = null ) 
	{
		// Each 0–1 channel is scaled to 0–255 and rounded, e.g. 0.2 → 51. The byte cast wraps
		// channels above 1, e.g. 1.2 → 306 → 50.
		byte a = (byte) Mathf.RoundToInt ( 255.0f * a_BackgroundColor.a ) ;
		byte r = (byte) Mathf.RoundToInt ( 255.0f * a_BackgroundColor.r ) ;
		byte g = (byte) Mathf.RoundToInt ( 255.0f * a_BackgroundColor.g ) ;
		byte b = (byte) Mathf.RoundToInt ( 255.0f * a_BackgroundColor.b ) ;
		// The URLs come before the color here, and alpha is passed ahead of r, g and b, unlike the
		// order of this method's own parameters.
		CyteTro.UpdateIconicTileData ( a_Title, a_Count, a_WideContent1, a_WideContent2, a_WideContent3,
			                                a_SmallImageURL, a_ImageURL, a, r, g, b ) ;
	}

	public static void UpdateIconicTileData(	string a_Title, int a_Count, 
	                                            string a_WideContent1, string a_WideContent2, string a_WideContent3, 
	                                            string a_SmallImageURL = null, string a_ImageURL = null ) 
	{
		// The colorless overload passes transparent black, so all four bytes reach CyteTro as 0.
		PR_LiveTileHelper.UpdateIconicTileData ( a_Title, a_Count,
		    a_WideContent1, a_WideContent2, a_WideContent3,
		    new Color ( 0.0f, 0.0f, 0.0f, 0.0f ),
		    a_SmallImageURL, a_ImageURL ) ;
	}


	public static void UpdateCycleTileData ( string title, int count, string smallBackgroundURL = null,
	                                       string[] cycleImageURLs = null ) 
	{
		CyteTro.UpdateCycleTileData ( title, count, smallBackgroundURL, cycleImageURLs ) ;
	}

	public static void UpdateTileCountOnly ( int count ) 
	{
		CyteTro.UpdateTileCountOnly ( count ) ;
	}

	/// <summary>
	/// Gives a relative path without checking the name, e.g. "tile.png" →
	/// "Shared/ShellContent/tile.png".
	/// </summary>
	public static string GetTileCachingDirectory ( string a_FileName )
	{
		return "Shared/ShellContent/" + a_FileName ;
	}

	/// <summary>
	/// e.g. "tile.png" → "isostore:/Shared/ShellContent/tile.png"; the download coroutine saves
	/// with the relative form instead.
	/// </summary>
	public static string GetIsolatedStorageTilePath ( string a_FileName )
	{
		return "isostore:/" + PR_LiveTileHelper.GetTileCachingDirectory ( a_FileName ) ;
	}

	/// <summary>
	/// Downloads still running on the shared host; the last one to finish destroys it.
	/// </summary>
	static int downloadsInFlight = 0 ;

	public static void DownloadImageAndSaveForCycleTile ( string imageURL, string fileName, 
	                                                     Action completeCallback = null )
	{
		GameObject downloaderObj = null ;
		PR_LiveTileHelper downloader = null ;
		// Reuses an existing host found by name, so concurrent downloads share one object and one
		// counter.
		downloaderObj = GameObject.Find ( "ImageDownloader" ) ;
		if ( downloaderObj == null )
		{
			downloaderObj = new GameObject ( "ImageDownloader" ) ;
			downloader = downloaderObj.AddComponent < PR_LiveTileHelper > () ;
		}
		else
		{
			downloader = downloaderObj.GetComponent < PR_LiveTileHelper > () ;
		}

		// Keeps the host through scene loads, since its coroutines would stop if the object were
		// destroyed.
		DontDestroyOnLoad ( downloaderObj ) ;
		// Counted before the coroutine starts; the coroutine's final step decrements it.
		downloadsInFlight ++ ;
		downloader.StartCoroutine ( DownloadImageAndSaveForCycleTileCoroutine ( 
		    imageURL, fileName, downloaderObj, completeCallback ) ) ;
	}

	static IEnumerator DownloadImageAndSaveForCycleTileCoroutine ( string a_ImageURL, string a_FileName,
	                                                         GameObject a_GameObject, Action completeCallback )
	{
		WWW www = new WWW ( a_ImageURL ) ;
		yield return www ;
		// Only a download without an error is written; on failure nothing is saved, but the
		// callback still runs and the counter still drops.
		if ( string.IsNullOrEmpty ( www.error ) )
		{
			CyteTro.WriteAllBytesToIsolatedStorage ( www.bytes, GetTileCachingDirectory ( a_FileName ) ) ;
		}

		// Waits three more frames before the callback and before destroying the host object,
		// which stays while another download still runs on it.
		for ( int i = 0 ; i < 3 ; i ++ )
		{
			yield return null ;
		}

		if ( completeCallback != null)
			completeCallback () ;

		// Pre-decrement: with two downloads the counter goes 2 → 1 (host kept) → 0 (host
		// destroyed).
		if ( -- downloadsInFlight == 0 )
			GameObject.Destroy ( a_GameObject ) ;
		yield break ;
	}
}
