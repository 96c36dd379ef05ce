using UnityEngine;

/// <summary>
/// Links up with the Kongregate page API and stores a guest profile for the portal.
/// </summary>
[System.Serializable]
public class KongregateAPI : MonoBehaviour 
{ 
	public bool      isKongregate = false;
	// Here we save the Kongregate user ID.
	public int userId = 0;
	public string gameAuthToken = string.Empty;
	public static string username = "Guest";
 
    	// Kongregate additions.
	// After the kongregate API has been loaded, we have access to users details
	public virtual void  OnKongregateAPILoaded ( object userInfoString  ){
		isKongregate = true;
		Debug.Log("ON KONG");

		// The callback string is "id|name|token"; a non-numeric id makes Parse throw.
		string[] userInfo = userInfoString.ToString().Split('|');
		userId = System.Int32.Parse(userInfo [0]);
		PlayerPrefs.SetInt("userId",userId);
		username =  userInfo [1];      
		gameAuthToken = userInfo [2];
		// Portal players are stored as the same guest profile the startup scene uses, with idJuego
		// fixed at 3.
		PlayerPrefs.SetString("nombre", "Guest");
		PlayerPrefs.SetInt("id", -1);
		PlayerPrefs.SetInt("idJuego", 3);
		PlayerPrefs.SetInt("puntaje", 0);
		PlayerPrefs.SetInt("nivelUsuario", 0);
		PlayerPrefs.SetInt("experiencia", 0);
		PlayerPrefs.SetInt("symeliaGold", 0);
	}
 
	/// <summary>
	/// The JavaScript check keeps this harmless on pages without Kongregate support. The callback
	/// names must match this object's name and method.
	/// </summary>
	public virtual void  Awake (){		
    	// This object is never going to be destroyed
		DontDestroyOnLoad(this);
    	
    		// This code is running at the start of our game. It loads the Kongregate API before the game actually starts,
    		// so it should be available from Start() 
    		Application.ExternalEval(	
			"if(typeof(kongregateUnitySupport) != 'undefined'){" +
			" kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" +
			"}"
		);
	}
}
