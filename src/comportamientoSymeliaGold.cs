/*
 * Shows the player's symeliaGold balance from PlayerPrefs in the top-right corner, with a button
 * beneath it. The object is kept across scene loads, and actualizar rereads the balance after
 * PlayerPrefs changes.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class comportamientoSymeliaGold : MonoBehaviour
{
	private int symeliaGold;

	public bool activarSymeliaSystem;

	public comportamientoSymeliaGold()
	{
		activarSymeliaSystem = true;
	}

	public virtual void OnGUI()
	{
		GUI.Label(new Rect(checked(Screen.width - 56), 4, 80, 20), (RuntimeServices.op_Addition(RuntimeServices.op_Addition(string.Empty, symeliaGold), string.Empty)));
		string texto = "Get more!";
		// An id of -1 marks a player without an account, so the button offers registration instead
		// of a purchase.
		if (PlayerPrefs.GetInt("id") == -1)
		{
			texto = "Register";
		}
		if (GUI.Button(new Rect(checked(Screen.width - 102), 28, 85, 20), texto))
		{
			if (PlayerPrefs.GetInt("id") == -1)
			{
				UnityEngine.Object.Destroy(GameObject.Find(".SymeliaGold"));
				UnityEngine.Object.Destroy(GameObject.Find(".ObtenerVariables"));
				UnityEngine.Object.Destroy(GameObject.Find("barraInferior"));
				UnityEngine.Object.Destroy(GameObject.Find("levelup"));
				Application.LoadLevel("Login");
			}
			else
			{
				// The player's id is passed as uid to the purchase page opened in the browser.
				Application.OpenURL("http://www.studio.example/administrador/iniciarPaginaCompra.php?uid=" + PlayerPrefs.GetInt("id"));
			}
		}
	}

	public virtual void Awake()
	{
		// Destroy takes effect at the end of the frame, so the lines below still run when the
		// system is switched off.
		if (!activarSymeliaSystem)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		symeliaGold = PlayerPrefs.GetInt("symeliaGold");
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public virtual void actualizar()
	{
		symeliaGold = PlayerPrefs.GetInt("symeliaGold");
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
