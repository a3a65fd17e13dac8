/*
 * Lazily created singleton that reads connection flags from PlayerPrefs. MyUpdate, polled by the
 * frame loop, writes a request key whenever the stored reachability value is nonzero.
 */
using UnityEngine;

public class FacebookFE : MonoBehaviour 
{
	private static FacebookFE _instance = null;
	public static FacebookFE instance
	{
	    get 
		{
	        if( _instance == null ) 
			{
	            _instance = new GameObject("FacebookFE").AddComponent<FacebookFE>();            
	        }
	        return _instance;
	    }
	}
	
	public void Awake()
	{
	    if( _instance == null ) 
		{
	        _instance = this;
	    }
	}
	
	public bool IsFacebookConnected()
	{
		bool status = false;
		string facebookLogin = PlayerPrefs.GetString ( "FacebookLogin" );
		// A missing key reads as an empty string, so any stored login counts as connected.
		if ( facebookLogin != string.Empty )
		{
			status = true;
		}
		
		return status;
	}
	
	public bool IsNetworkConnected()
	{
		bool status = true;
		int reachablityType = PlayerPrefs.GetInt ( "Reachability" );
		// A missing key reads as 0, which reports no network.
		if ( reachablityType == 0 )
		{
			status = false;
		}
		return status;
	}
		
	public void MyUpdate()
	{
		if ( IsNetworkConnected () )
		{
			PlayerPrefs.SetString ( "GetFacebookStatus", "getfacebookstatus" );
		}
	}
}
