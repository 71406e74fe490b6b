/*
 * Base class for server records. It keeps an id, Facebook id, gamer name, resource key and three
 * timestamps, and gives subclasses protected helpers that forward requests to the PR_Connector
 * singleton. Get and List both issue HttpGet, Post and Update both issue HttpPost, and the
 * Hashtable-only Delete issues HttpDelete. Each helper passes the caller's callback through
 * unchanged, null included.
 */
using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	public class PR_Resource
	{
		private int id;
		private string facebook_id = String.Empty;
		private string gamer_name = String.Empty;
		private string resource_key = String.Empty;
		
		/// <summary>
		/// These DateTime fields hold DateTime.MinValue until their properties are assigned.
		/// </summary>
		private DateTime created_at;
		private DateTime expired_at;
		private DateTime updated_at;
		
		
		public PR_Resource()
		{
		}
		
		public int ID
		{
			get {return id;}
			set {
				id = value;
			}	
		}
		
		public string ResourceKey
		{
			get {return resource_key;}
			set {
				resource_key = value;
			}	
		}
		
		public string GamerName
		{
			get {return gamer_name;}
			set {
				gamer_name = value;
			}	
		}
		
		public string FacebookID
		{
			get {return facebook_id;}
			set {
				facebook_id = value;
			}	
		}
		
		public DateTime CreatedAt
		{
			get {return created_at;}
			set { 
				created_at = value; 
			}
		}
		
		public DateTime ExpiredAt
		{
			get {return expired_at;}
			set {
				expired_at = value; 
			}
		}
		
		public DateTime UpdatedAt
		{
			get {return updated_at;}
			set {
				updated_at = value; 
			}
		}
			
		/// <summary>
		/// Every HttpGet and HttpPost from this class passes false as the fourth argument, while
		/// most requests in PR_FBFriend pass true.
		/// </summary>
		protected void Get(string baseUrl, Hashtable data, System.Func<WWW, int> callbackFunction=null ) {
			PR_Connector.Instance.HttpGet( baseUrl, data, callbackFunction, false );
		}
	
		protected void List(string baseUrl, Hashtable data, System.Func<WWW, int> callbackFunction) {
			PR_Connector.Instance.HttpGet( baseUrl, data, callbackFunction, false );
		}
		
		
		protected void Post( string baseUrl, Hashtable data, System.Func<WWW, int> callbackFunction=null ) {
			PR_Connector.Instance.HttpPost( baseUrl, data, callbackFunction, false );
		}
	
		protected void Delete( string baseUrl, Hashtable data, System.Func<WWW, int> callbackFunction=null ) {
			PR_Connector.Instance.HttpDelete( baseUrl, data, callbackFunction );
		}
		
		protected void  Update(string baseUrl, Hashtable data, System.Func<WWW, int> callbackFunction=null ) {
			PR_Connector.Instance.HttpPost( baseUrl, data, callbackFunction, false );
		}

		protected void Delete( string baseUrl, string id, Hashtable data, System.Func<WWW, int> callbackFunction=null ) {
			PR_Connector.Instance.HttpPost( baseUrl, data, callbackFunction, false );
		}
		
	
	}
}
