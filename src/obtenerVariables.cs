/*
 * Keeps a player's game state in PlayerPrefs in step with a remote web service, using coroutines
 * that send WWW requests and survive scene loads. Start runs a fixed order of steps: it sizes the
 * local achievement and item state lists to the inspector id arrays, resets the scene unlock keys
 * and downloads the saved parameters. It then uploads those parameters again. For a registered
 * user it also fetches achievements, owned items, item prices and points. A stored "id" of -1
 * stands for a guest, and many of the network methods check for it and do nothing for guests.
 * Results go to PlayerPrefs and the attached GUIText, and a level-up reply makes Update animate
 * texturaLevelUp.
 */
using System.Collections;
using System;
using UnityEngine;

[System.Serializable]
public class obtenerVariables : MonoBehaviour
{
	/// <summary>
	/// When false, Start hides the bottom bar and its text and skips the scene key reset. Parameter
	/// download and upload do nothing, and a guest's missileAmmo is refilled to 8 when it is 0.
	/// </summary>
	public bool activarSymeliaSystem = true;
	public GUITexture barraInferior;
	public Material texturaDescubierta;
	public Material[] texturaLogros;
	public Material texturaSponsors;
	/// <summary>
	/// Parallel to estadoLogros: estadoLogros[j] holds the state of the achievement whose id is
	/// idLogros[j].
	/// </summary>
	public int[] idLogros;
	/// <summary>
	/// Parallel to estadoItems and precioItems by index, so all three must keep the same length,
	/// which Start sets up.
	/// </summary>
	public int[] idItems;
	/// <summary>
	/// Price per item as sent by obtenerItems; it stays 0 until that request succeeds, and
	/// comprarItem compares against it.
	/// </summary>
	private UnityScript.Lang.Array precioItems;
	/// <summary>
	/// 0 means not owned and 1 means owned, filled by obtenerItemsUsuario and by a successful
	/// comprarItem.
	/// </summary>
	private UnityScript.Lang.Array estadoItems;
	public bool logsHabilitados;
	/// <summary>
	/// 0 until the server confirms the achievement, then 2.
	/// </summary>
	public UnityScript.Lang.Array estadoLogros;
	/// <summary>
	/// Set by registrarExperiencia on a level-up reply and cleared by Update once the animation is
	/// complete.
	/// </summary>
	private bool mostrandoLevelUp;
	public GUITexture texturaLevelUp;
	/// <summary>
	/// Target width of the level-up texture, captured in Awake before the inset is shrunk to 0.
	/// </summary>
	private int anchoLevelUp;
	private string mensajeBarraInferior = string.Empty;
	// los parametros se obtuvieron de la base de datos (o no habia); solo entonces se pueden guardar
	private bool parametrosObtenidos;
	
	public virtual IEnumerator Start()
	{
		// This object and the bar outlive scene loads, so the coroutines started here keep running
		// when a level changes.
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(barraInferior);
		definirMensaje("Getting data...");
		// One 0 per achievement id, so the index writes in obtenerLogros and enviarLogro stay in
		// range.
		estadoLogros = new UnityScript.Lang.Array();
		{
			int i = 0;
			while (i < idLogros.Length)
			{
				estadoLogros.Add(0);
				++i;
			}
		}
		// Same for items: every item starts as not owned with price 0.
		estadoItems = new UnityScript.Lang.Array();
		precioItems = new UnityScript.Lang.Array();
		{
			int i = 0;
			while (i < idItems.Length)
			{
				estadoItems.Add(0);
				precioItems.Add(0);
				++i;
			}
		}
		// si esta deshabilitado el symeliaSystem borra los elementos innecesarios
		if (!activarSymeliaSystem)
		{
			// With the system off, the bottom bar texture and this object's text are hidden but
			// the object itself stays.
			barraInferior.guiTexture.enabled = false;
			gameObject.guiText.enabled = false;
		}
		// si es la primera vez que se entra crea la llave de id con valor -1
		if (PlayerPrefs.GetInt("id") == 0)
		{
			// GetInt returns 0 for a missing key, so 0 means first launch and the user is marked
			// as a guest with -1. Any other stored id except -1 is a logged-in user, who is sent
			// achievement 17 on every Start.
			PlayerPrefs.SetInt("id", -1);
		}
		else if (PlayerPrefs.GetInt("id") != -1)
		{
			// envia el logro por entrar
			StartCoroutine(enviarLogro(17));
		}
		if (activarSymeliaSystem)
		{
			// Clears estadoEscena20 down to estadoEscena1 before the download, so only unlocks
			// that come back from the server survive.
			for (int i = 20; i > 0; i--)
			{
				PlayerPrefs.SetInt(("estadoEscena" + i), 0);
			}
		}
		// Scene 1 must always be playable, including when the download below fails or is skipped.
		if (PlayerPrefs.GetInt("estadoEscena1", 0) == 0)
		{
			PlayerPrefs.SetInt("estadoEscena1", 1);
		}
		// The yield makes the upload wait, because almacenarParametrosJuego needs
		// parametrosObtenidos from this download. Uploading right after a good download sends the
		// same values back.
		yield return StartCoroutine(obtenerParametrosJuego());
		yield return StartCoroutine(almacenarParametrosJuego());
		// Not waited on, so the play registration runs alongside the fetches below.
		StartCoroutine(registrarJugando());
		if (PlayerPrefs.GetInt("id") != -1)
		{
			// Each fetch finishes before the next starts; points come last.
			yield return StartCoroutine(obtenerLogros());
			yield return StartCoroutine(obtenerItemsUsuario());
			yield return StartCoroutine(obtenerItems());
			yield return StartCoroutine(obtenerPuntos());
			print(PlayerPrefs.GetInt("points"));
		}
		else
		{
			if (activarSymeliaSystem)
			{
				// A guest with the system on starts every launch with 0 points.
				PlayerPrefs.SetInt("points", 0);
			}
			else if (PlayerPrefs.GetInt("missileAmmo") == 0)
			{
				// With the system off, a missileAmmo of 0, including a never-set key, becomes 8.
				PlayerPrefs.SetInt("missileAmmo", 8);
			}
		}
		print(PlayerPrefs.GetInt("points"));
		{
			int i = 0;
			while (i < estadoItems.length)
			{
				print(estadoItems[i]);
				++i;
			}
		}
		// An empty message makes definirMensaje show the default guest or welcome text.
		definirMensaje(string.Empty);
	}
	
	// este metodo es posiblemente llamado antes de un prefab con script en una escena
	public virtual void Awake()
	{
		// almacena en la variable el ancho objetivo
		anchoLevelUp = (int)texturaLevelUp.pixelInset.width;
		// luego  se oculta
		Rect inset = texturaLevelUp.pixelInset;
		// A width of 0 hides the texture; Update grows it back toward anchoLevelUp on a level-up.
		inset.width = 0;
		texturaLevelUp.pixelInset = inset;
		// Kept alive across scenes like the bar, because Update keeps driving its inset.
		DontDestroyOnLoad(texturaLevelUp);
	}
	
	// guarda el estado de las variables del juego en la base de datos
	public virtual IEnumerator almacenarParametrosJuego()
	{
		// si no se obtuvieron, subir los valores locales borraria el progreso guardado
		if (PlayerPrefs.GetInt("id") != -1 && activarSymeliaSystem && parametrosObtenidos)
		{
			string entrada = string.Empty;
			WWWForm form = new WWWForm();
			// Field names pair with PlayerPrefs keys, for example i = 2 sends "ataque2" as "a2att"
			// and "missileNivel2" as "a2mis".
			form.AddField("idUsuario", PlayerPrefs.GetInt("id"));
			form.AddField("misAmmo", PlayerPrefs.GetInt("missileAmmo"));
			{
				int i = 1;
				while (i <= 4)
				{
					form.AddField(("a" + i) + "att", PlayerPrefs.GetInt("ataque" + i));
					form.AddField(("a" + i) + "def", PlayerPrefs.GetInt("defensa" + i));
					form.AddField(("a" + i) + "ene", PlayerPrefs.GetInt("energia" + i));
					form.AddField(("a" + i) + "spe", PlayerPrefs.GetInt("velocidad" + i));
					form.AddField(("a" + i) + "mac", PlayerPrefs.GetInt("machinegunNivel" + i));
					form.AddField(("a" + i) + "mis", PlayerPrefs.GetInt("missileNivel" + i));
					++i;
				}
			}
			// Missing keys fall back to 1 machine gun and no radar or detector.
			form.AddField("acc1", PlayerPrefs.GetInt("machineguns", 1));
			form.AddField("acc2", PlayerPrefs.GetInt("radar", 0));
			form.AddField("acc3", PlayerPrefs.GetInt("detector", 0));
			string estadoEscenas = string.Empty;
			{
				int i = 1;
				while (i <= 10)
				{
					// Builds one digit per scene, for example scenes 1 and 2 unlocked and 3 to 10
					// locked give "1100000000". obtenerParametrosJuego reads this back one
					// character per scene, so each value must be a single digit.
					estadoEscenas = estadoEscenas + PlayerPrefs.GetInt("estadoEscena" + i, 0);
					print(estadoEscenas + ", " + PlayerPrefs.GetInt("estadoEscena" + i, 0));
					++i;
				}
			}
			print(("estadoEscenas1=" + estadoEscenas));
			form.AddField("acc4", estadoEscenas);
			estadoEscenas = string.Empty;
			{
				int i = 1;
				while (i <= 10)
				{
					// Same encoding for scenes 11 to 20, sent as acc5.
					estadoEscenas = estadoEscenas + PlayerPrefs.GetInt("estadoEscena" + (i + 10), 0);
					++i;
				}
			}
			print(("estadoEscenas2=" + estadoEscenas));
			form.AddField("acc5", estadoEscenas);
			form.AddField("acc6", PlayerPrefs.GetInt("controlFacil"));
			form.AddField("acc7", PlayerPrefs.GetInt("avionExtra1"));
			// acc8 is always sent as 0.
			form.AddField("acc8", 0);
			// POST with operation 1; only the reply text is printed.
			WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuegoWar.php?operacion=1", form);
			yield return w1;
			print(w1.text);
		}
	}
	
	// define valores por defecto cuando no hay datos en la base de datos; claves no definidas que son necesarias se inicializan tambien
	public virtual void inicializarParametrosJuego()
	{
		// Only with the system on; otherwise the existing PlayerPrefs values are left untouched.
		if (activarSymeliaSystem)
		{
			PlayerPrefs.SetInt("missileAmmo", 8);
			{
				int i = 1;
				while (i <= 4)
				{
					PlayerPrefs.SetInt("ataque" + i, 0);
					PlayerPrefs.SetInt("defensa" + i, 0);
					PlayerPrefs.SetInt("energia" + i, 0);
					PlayerPrefs.SetInt("velocidad" + i, 0);
					PlayerPrefs.SetInt("machinegunNivel" + i, 0);
					PlayerPrefs.SetInt("missileNivel" + i, 0);
					++i;
				}
			}
			PlayerPrefs.SetInt("machineguns", 1);
			PlayerPrefs.SetInt("radar", 0);
			PlayerPrefs.SetInt("detector", 0);
			// A fresh profile has scene 1 unlocked and scenes 2 to 20 locked.
			PlayerPrefs.SetInt("estadoEscena1", 1);
			{
				int i = 2;
				while (i <= 20)
				{
					PlayerPrefs.SetInt("estadoEscena" + i, 0);
					++i;
				}
			}
			PlayerPrefs.SetInt("controlFacil", 0);
			PlayerPrefs.SetInt("avionExtra1", 0);
		}
	}
	
	// obtiene los parametros de la base de datos
	public virtual IEnumerator obtenerParametrosJuego()
	{
		if (activarSymeliaSystem)
		{
			// A guest gets local defaults, and parametrosObtenidos stays false so nothing is
			// uploaded for it.
			if (PlayerPrefs.GetInt("id") == -1)
			{
				inicializarParametrosJuego();
			}
			else
			{
				WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuegoWar.php?operacion=0&idUsuario=" + PlayerPrefs.GetInt("id"));
				yield return w1;
				// On a network error parametrosObtenidos stays false, so almacenarParametrosJuego
				// will not send the local values up.
				if (w1.error != null)
				{
					gameObject.guiText.text = "error: " + w1.error;
				}
				else
				{
					string retorno = w1.text;
					// "|"[0] is the char '|', the field separator of every reply parsed in this
					// class.
					string[] datos = retorno.Split("|"[0]);
					print(retorno);
					// si no hay resultados, se colocan los nuevos predeterminados
					if (retorno == "-1")
					{
						inicializarParametrosJuego();
					}
					else
					{
						// si los resultados estan disponibles inicializa el jugador en base a estos
						// para el primer avion
						PlayerPrefs.SetInt("missileAmmo", System.Convert.ToInt32(datos[0]));
						// Field order mirrors the upload. Index 0 is ammo, and indices 1-6, 7-12,
						// 13-18 and 19-24 hold attack, defense, energy, speed, machine gun level
						// and missile level for planes 1 to 4. Then come 25-27 accessories, 28-29
						// scene strings and 30-31 flags.
						PlayerPrefs.SetInt("ataque1", System.Convert.ToInt32(datos[1]));
						PlayerPrefs.SetInt("defensa1", System.Convert.ToInt32(datos[2]));
						PlayerPrefs.SetInt("energia1", System.Convert.ToInt32(datos[3]));
						PlayerPrefs.SetInt("velocidad1", System.Convert.ToInt32(datos[4]));
						PlayerPrefs.SetInt("machinegunNivel1", System.Convert.ToInt32(datos[5]));
						PlayerPrefs.SetInt("missileNivel1", System.Convert.ToInt32(datos[6]));
						// para el segundo avion
						PlayerPrefs.SetInt("ataque2", System.Convert.ToInt32(datos[7]));
						PlayerPrefs.SetInt("defensa2", System.Convert.ToInt32(datos[8]));
						PlayerPrefs.SetInt("energia2", System.Convert.ToInt32(datos[9]));
						PlayerPrefs.SetInt("velocidad2", System.Convert.ToInt32(datos[10]));
						PlayerPrefs.SetInt("machinegunNivel2", System.Convert.ToInt32(datos[11]));
						PlayerPrefs.SetInt("missileNivel2", System.Convert.ToInt32(datos[12]));
						// para el tercer avion
						PlayerPrefs.SetInt("ataque3", System.Convert.ToInt32(datos[13]));
						PlayerPrefs.SetInt("defensa3", System.Convert.ToInt32(datos[14]));
						PlayerPrefs.SetInt("energia3", System.Convert.ToInt32(datos[15]));
						PlayerPrefs.SetInt("velocidad3", System.Convert.ToInt32(datos[16]));
						PlayerPrefs.SetInt("machinegunNivel3", System.Convert.ToInt32(datos[17]));
						PlayerPrefs.SetInt("missileNivel3", System.Convert.ToInt32(datos[18]));
						// para el cuarto avion
						PlayerPrefs.SetInt("ataque4", System.Convert.ToInt32(datos[19]));
						PlayerPrefs.SetInt("defensa4", System.Convert.ToInt32(datos[20]));
						PlayerPrefs.SetInt("energia4", System.Convert.ToInt32(datos[21]));
						PlayerPrefs.SetInt("velocidad4", System.Convert.ToInt32(datos[22]));
						PlayerPrefs.SetInt("machinegunNivel4", System.Convert.ToInt32(datos[23]));
						PlayerPrefs.SetInt("missileNivel4", System.Convert.ToInt32(datos[24]));
						PlayerPrefs.SetInt("machineguns", System.Convert.ToInt32(datos[25]));
						PlayerPrefs.SetInt("radar", System.Convert.ToInt32(datos[26]));
						PlayerPrefs.SetInt("detector", System.Convert.ToInt32(datos[27]));
						string estadoEscenas;
						estadoEscenas = datos[28];
						{
							// Walks the string from its end, and character i-1 goes to
							// estadoEscena i, so "1100000000" sets scenes 1 and 2 to 1. A shorter
							// string leaves the higher keys at the 0 set in Start.
							int i = estadoEscenas.Length;
							while (i > 0)
							{
								PlayerPrefs.SetInt("estadoEscena" + i, System.Convert.ToInt32(estadoEscenas.Substring((i - 1), 1)));
								--i;
							}
						}
						estadoEscenas = datos[29];
						{
							int i = estadoEscenas.Length;
							while (i > 0)
							{
								// Same decoding, shifted by 10, so the first character sets
								// estadoEscena11.
								PlayerPrefs.SetInt("estadoEscena" + (i + 10), System.Convert.ToInt32(estadoEscenas.Substring((i - 1), 1)));
								--i;
							}
						}
						PlayerPrefs.SetInt("controlFacil", System.Convert.ToInt32(datos[30]));
						PlayerPrefs.SetInt("avionExtra1", System.Convert.ToInt32(datos[31]));
					}
					// Reached both when data was applied and when defaults were used for a "-1"
					// reply; this is what lets the upload run.
					parametrosObtenidos = true;
				}
			}
		}
	}
	
	// obtiene los items que el usuario tiene actualmente
	public virtual IEnumerator obtenerItemsUsuario()
	{
		// Operation 7 returns the ids of the items the user owns, separated by '|'.
		WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=7&idJuego=" + PlayerPrefs.GetInt("idJuego") + "&idUsuario=" + PlayerPrefs.GetInt("id"));
		yield return w1;
		if (w1.error != null)
		{
			gameObject.guiText.text = "error: " + w1.error;
		}
		else
		{
			string retorno = w1.text;
			string[] datos = retorno.Split("|"[0]);
			print(retorno);
			{
				int i = 0;
				// Stopping at Length - 1 skips the last piece, so the reply is expected to end in
				// '|': "3|7|" splits into "3", "7" and "".
				while (i < (datos.Length - 1))
				{
					{
						int j = 0;
						while (j < idItems.Length)
						{
							// Ids not listed in idItems are ignored; matching ones mark their slot
							// owned.
							if (idItems[j] == System.Convert.ToInt32(datos[i]))
							{
								estadoItems[j] = 1;
							}
							++j;
						}
					}
					i++;
				}
			}
		}
	}
	
	// obtiene todos los items disponibles para el juego
	public virtual IEnumerator obtenerItems()
	{
		WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=9&idJuego=" + PlayerPrefs.GetInt("idJuego"));
		yield return w1;
		if (w1.error != null)
		{
			gameObject.guiText.text = "error: " + w1.error;
		}
		else
		{
			string retorno = w1.text;
			string[] datos = retorno.Split("|"[0]);
			print(retorno);
			{
				int i = 0;
				// The reply alternates id and price, so "3|50|7|120|" prices item 3 at 50 and item
				// 7 at 120.
				while (i < (datos.Length - 1))
				{
					// Only even positions are ids; the price is read from the next position.
					if ((i % 2) == 0)
					{
						{
							int j = 0;
							while (j < idItems.Length)
							{
								if (idItems[j] == System.Convert.ToInt32(datos[i]))
								{
									precioItems[j] = System.Convert.ToInt32(datos[i + 1]);
								}
								++j;
							}
						}
					}
					i++;
				}
			}
		}
	}
	
	// obtiene los puntos que el usuario tiene actualmente
	public virtual IEnumerator obtenerPuntos()
	{
		WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=11&idJuego=" + PlayerPrefs.GetInt("idJuego") + "&idUsuario=" + PlayerPrefs.GetInt("id"));
		yield return w1;
		if (w1.error != null)
		{
			gameObject.guiText.text = "error: " + w1.error;
			yield break;
		}
		string retorno = w1.text;
		print(("retorno " + retorno));
		// The reply must be a bare integer; on a network error the method leaves "points"
		// unchanged.
		int puntos = System.Convert.ToInt32(retorno);
		PlayerPrefs.SetInt("points", puntos);
	}
	
	// obtiene los logros que el usuario ha obtenido actualmente
	public virtual IEnumerator obtenerLogros()
	{
		WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=3&idJuego=" + PlayerPrefs.GetInt("idJuego") + "&idUsuario=" + PlayerPrefs.GetInt("id"));
		yield return w1;
		if (w1.error != null)
		{
			gameObject.guiText.text = "error: " + w1.error;
		}
		else
		{
			string retorno = w1.text;
			string[] datos = retorno.Split("|"[0]);
			{
				int i = 0;
				// Same trailing-separator format as the item list.
				while (i < (datos.Length - 1))
				{
					{
						int j = 0;
						while (j < idLogros.Length)
						{
							if (idLogros[j] == System.Convert.ToInt32(datos[i]))
							{
								estadoLogros[j] = 2;
								// Holding achievement 18 starts a send of achievement 19 each time
								// achievements are loaded.
								if (idLogros[j] == 18)
								{
									StartCoroutine(enviarLogro(19));
								}
							}
							++j;
						}
					}
					i++;
				}
			}
		}
	}
	
	// carga un sponsor en funcion del numero que se le pasa en el parametro, ej: 1=sponsor1
	public virtual IEnumerator cargarSponsors(int sp)
	{
		// The number goes into the file name, so sp = 1 requests "sponsors1.jpg".
		string url = "http://www.arcade-portal.example/juegos/revienta/sponsors/sponsors" + sp + ".jpg";
		print(url);
		WWW www2 = new WWW(url);
		yield return www2;
		// The download goes onto the shared material, so every renderer using texturaSponsors
		// shows it.
		texturaSponsors.mainTexture = www2.texture;
	}
	
	// informa en la tabla correspondiente de que el usuario comenzo el juego
	public virtual IEnumerator registrarJugando()
	{
		if (PlayerPrefs.GetInt("id") != -1)
		{
			print("registrar jugando");
			// Operation 5 records the play, and once it returns the user is given 1 experience
			// point.
			WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=5&idJuego=" + PlayerPrefs.GetInt("idJuego") + "&idUsuario=" + PlayerPrefs.GetInt("id"));
			yield return w1;
			StartCoroutine(registrarExperiencia(1));
		}
		// Outside the guest check, so guests are logged too whenever logsHabilitados is on.
		StartCoroutine(enviarLog("Usuario " + PlayerPrefs.GetString("nombre") + " inicia el War!"));
	}
	
	// registra experiencia
	public virtual IEnumerator registrarExperiencia(int exp)
	{
		if (PlayerPrefs.GetInt("id") != -1)
		{
			print(("registrar experiencia " + exp));
			WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=6&idJuego=" + PlayerPrefs.GetInt("idJuego") + "&idUsuario=" + PlayerPrefs.GetInt("id") + "&exp=" + exp);
			yield return w1;
			// si la peticion falla no se registro nada
			if (w1.error != null)
			{
				gameObject.guiText.text = "error: " + w1.error;
				yield break;
			}
			// The local total grows only after a successful request, for example 40 plus exp 10
			// gives 50.
			PlayerPrefs.SetInt("experiencia", PlayerPrefs.GetInt("experiencia") + exp);
			string datos = w1.text;
			// si devuelve algo distinto a '-1' muestra el texturaLevelUp
			if (datos != "-1")
			{
				// Any reply other than "-1" counts as a level-up and starts the Update animation.
				mostrandoLevelUp = true;
				print(("level up! " + datos));
			}
		}
	}
	
	// envia un log a las estadisticas del juego
	public virtual IEnumerator enviarLog(string mensaje)
	{
		if (logsHabilitados)
		{
			// EscapeDataString keeps spaces and symbols from breaking the query, for example a
			// space becomes %20.
			WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=4&idJuego=" + PlayerPrefs.GetInt("idJuego") + "&mensaje=" + System.Uri.EscapeDataString(mensaje) + "&idUsuario=" + PlayerPrefs.GetInt("id"));
			yield return w1;
		}
	}
	
	// envia el puntaje a las estadisticas
	public virtual IEnumerator enviarPuntaje(int puntaje)
	{
		if (PlayerPrefs.GetInt("id") != -1)
		{
			WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=1&idJuego=" + PlayerPrefs.GetInt("idJuego") + "&puntaje=" + puntaje + "&idUsuario=" + PlayerPrefs.GetInt("id"));
			yield return w1;
			if (w1.error != null)
			{
				gameObject.guiText.text = "error: " + w1.error;
			}
		}
	}
	
	// actualiza los puntos actuales del jugador en la base de datos; ambien esta el caso cuando sea una cuenta 'guest', que es personificado con un id de '-1'.
	public virtual IEnumerator actualizarPuntos()
	{
		if (PlayerPrefs.GetInt("id") != -1)
		{
			WWWForm form = new WWWForm();
			// Sends the full local total, 0 if the key is missing, rather than a difference.
			form.AddField("puntos", PlayerPrefs.GetInt("points", 0));
			form.AddField("idJuego", PlayerPrefs.GetInt("idJuego"));
			form.AddField("idUsuario", PlayerPrefs.GetInt("id"));
			WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=12", form);
			yield return w1;
			if (w1.error != null)
			{
				gameObject.guiText.text = "error: " + w1.error;
				StartCoroutine(enviarLog("Error 000 en actualizar puntos"));
				print("Error 000 en actualizar de puntos");
			}
		}
	}
	
	// comprar puntos
	public virtual new IEnumerator comprarPuntos(int puntos, int NG)
	{
		if (PlayerPrefs.GetInt("id") != -1)
		{
			// The check uses the locally stored "symeliaGold" balance; the server reply decides
			// the real outcome.
			if (NG > PlayerPrefs.GetInt("symeliaGold"))
			{
				StartCoroutine(enviarLog("Usuario " + PlayerPrefs.GetString("nombre") + " trato de comprar puntos"));
				gameObject.guiText.text = "Sorry, you don't have enough Symelia Gold to buy this.";
				yield return new WaitForSeconds(3);
				gameObject.guiText.text = "Welcome, " + PlayerPrefs.GetString("nombre");
				print("Sorry, you don't have enough Symelia gold to buy this.");
			}
			else
			{
				WWWForm form = new WWWForm();
				form.AddField("precio", NG);
				form.AddField("puntos", puntos);
				form.AddField("idJuego", PlayerPrefs.GetInt("idJuego"));
				form.AddField("idUsuario", PlayerPrefs.GetInt("id"));
				// Operation 10 charges NG and grants the points.
				WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=10", form);
				yield return w1;
				if (w1.error != null)
				{
					gameObject.guiText.text = "error: " + w1.error;
					StartCoroutine(enviarLog("Error 000 en la compra de puntos"));
					print("Error 000 en la compra de puntos");
				}
				// error en la compra, error 001, id o id_item incorrecto
				else if (w1.text == "-1")
				{
					// A reply of "-1" means the server refused the purchase, so nothing changes
					// locally.
					gameObject.guiText.text = "Error, please try again.";
					StartCoroutine(enviarLog("Error 001 en la compra de puntos"));
					print("Error 001 en la compra de puntos");
					yield return new WaitForSeconds(3);
					gameObject.guiText.text = "Welcome, " + PlayerPrefs.GetString("nombre");
				}
				else
				{
					// suma los puntos
					PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points", 0) + puntos);
					// descuenta los symelia gold
					print("retorno: " + w1.text);
					// A successful reply is the new gold balance, which replaces the stored one.
					PlayerPrefs.SetInt("symeliaGold", System.Convert.ToInt32(w1.text));
					gameObject.guiText.text = "Operation successful. Thank you!";
					// Asks the object named ".SymeliaGold" to run "actualizar" so it shows the new
					// balance.
					GameObject.Find(".SymeliaGold").SendMessage("actualizar");
					yield return new WaitForSeconds(3);
					print("Operation successful. Thank you");
					StartCoroutine(enviarLog("Usuario " + PlayerPrefs.GetString("nombre") + " ha comprado " + puntos + " puntos"));
					yield return new WaitForSeconds(3);
					gameObject.guiText.text = "Welcome, " + PlayerPrefs.GetString("nombre");
					// After the two 3-second pauses, the new local points total is pushed to the
					// server.
					yield return StartCoroutine(actualizarPuntos());
				}
			}
		}
	}
	
	// compra un item
	public virtual new IEnumerator comprarItem(int idItem)
	{
		if (PlayerPrefs.GetInt("id") != -1)
		{
			// recorre el arreglo y busca para ver la id corresponde al precio correcto
			{
				int i = 0;
				// The loop goes on after a match, so each slot holding idItem is handled in turn.
				while (i < idItems.Length)
				{
					if (idItems[i] == idItem)
					{
						print("item encontrado");
						// The price is 0 when obtenerItems has not filled this slot.
						if (System.Convert.ToInt32(precioItems[i]) > PlayerPrefs.GetInt("symeliaGold"))
						{
							StartCoroutine(enviarLog("Usuario " + PlayerPrefs.GetString("nombre") + " trato de comprar el item id: " + idItem));
							gameObject.guiText.text = "Sorry, you don't have enough Symelia Gold to buy this.";
							yield return new WaitForSeconds(3);
							gameObject.guiText.text = "Welcome, " + PlayerPrefs.GetString("nombre");
							print("Sorry, you don't have enough Symelia gold to buy this.");
						}
						else
						{
							WWWForm form = new WWWForm();
							form.AddField("precio", System.Convert.ToInt32(precioItems[i]));
							form.AddField("idItem", idItem);
							form.AddField("idUsuario", PlayerPrefs.GetInt("id"));
							WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=8", form);
							yield return w1;
							if (w1.error != null)
							{
								gameObject.guiText.text = "error: " + w1.error;
								StartCoroutine(enviarLog("Error 000 en la compra de item id: " + idItem));
								print(("Error 000 en la compra de item id: " + idItem));
							}
							// error en la compra, error 001, id o id_item incorrecto
							else if (w1.text == "-1")
							{
								gameObject.guiText.text = "Error, please try again.";
								StartCoroutine(enviarLog("Error 001 en la compra de item id: " + idItem));
								print(("Error 001 en la compra de item id: " + idItem));
								yield return new WaitForSeconds(3);
								gameObject.guiText.text = "Welcome, " + PlayerPrefs.GetString("nombre");
							}
							else if (w1.text == "-2")
							{
								// A reply of "-2" means the user already owns the item; no gold is
								// charged locally.
								gameObject.guiText.text = "You already had this. Operation cancelled.";
								print("Usuario " + PlayerPrefs.GetString("nombre") + " ya tenia el item id: " + idItem);
								StartCoroutine(enviarLog("Usuario " + PlayerPrefs.GetString("nombre") + " ya tenia el item id: " + idItem));
								yield return new WaitForSeconds(3);
								gameObject.guiText.text = "Welcome, " + PlayerPrefs.GetString("nombre");
							}
							else
							{
								// The item is marked owned locally before the balance is updated.
								estadoItems[i] = 1;
								// descuenta los symelia gold
								print("retorno: " + w1.text);
								PlayerPrefs.SetInt("symeliaGold", System.Convert.ToInt32(w1.text));
								gameObject.guiText.text = "Operation successful. Thank you!";
								print("Operation successful. Thank you");
								StartCoroutine(enviarLog("Usuario " + PlayerPrefs.GetString("nombre") + " ha comprado el item id: " + idItem));
								yield return new WaitForSeconds(3);
								gameObject.guiText.text = "Welcome, " + PlayerPrefs.GetString("nombre");
								GameObject.Find(".SymeliaGold").SendMessage("actualizar");
							}
						}
					}
					++i;
				}
			}
		}
	}
	
	// enviar un logro
	public virtual IEnumerator enviarLogro(int idLogro)
	{
		if (PlayerPrefs.GetInt("id") != -1)
		{
			WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=2&idJuego=" + PlayerPrefs.GetInt("idJuego") + "&idLogro=" + idLogro + "&idUsuario=" + PlayerPrefs.GetInt("id"));
			yield return w1;
			if (w1.error != null)
			{
				gameObject.guiText.text = "error: " + w1.error;
			}
			else
			{
				{
					int i = 0;
					while (i < idLogros.Length)
					{
						// Only ids listed in idLogros are marked and logged.
						if (idLogros[i] == idLogro)
						{
							StartCoroutine(enviarLog("Usuario " + PlayerPrefs.GetString("nombre") + " obtuvo el logro id: " + idLogro));
							estadoLogros[i] = 2;
						}
						++i;
					}
				}
				// Experience is requested for any confirmed id, even one missing from idLogros.
				enviarExperienciaLogro(idLogro);
			}
		}
	}
	
	// enviar la cantidad de puntos de exp que da el logro
	public virtual void enviarExperienciaLogro(int id)
	{
		if (PlayerPrefs.GetInt("id") != -1)
		{
			// Fixed table of experience per achievement, for example 16 gives 50 and 17 gives 3;
			// ids not listed give none.
			switch (id)
			{
				case 4:
					StartCoroutine(registrarExperiencia(10));
					break;
				case 5:
					StartCoroutine(registrarExperiencia(10));
					break;
				case 6:
					StartCoroutine(registrarExperiencia(10));
					break;
				case 7:
					StartCoroutine(registrarExperiencia(10));
					break;
				case 8:
					StartCoroutine(registrarExperiencia(10));
					break;
				case 9:
					StartCoroutine(registrarExperiencia(5));
					break;
				case 10:
					StartCoroutine(registrarExperiencia(5));
					break;
				case 11:
					StartCoroutine(registrarExperiencia(5));
					break;
				case 12:
					StartCoroutine(registrarExperiencia(5));
					break;
				case 13:
					StartCoroutine(registrarExperiencia(5));
					break;
				case 14:
					StartCoroutine(registrarExperiencia(10));
					break;
				case 15:
					StartCoroutine(registrarExperiencia(2));
					break;
				case 16:
					StartCoroutine(registrarExperiencia(50));
					break;
				case 17:
					StartCoroutine(registrarExperiencia(3));
					break;
				case 18:
					StartCoroutine(registrarExperiencia(10));
					break;
				case 19:
					StartCoroutine(registrarExperiencia(3));
					break;
				case 20:
					StartCoroutine(registrarExperiencia(15));
					break;
				case 21:
					StartCoroutine(registrarExperiencia(5));
					break;
				case 22:
					StartCoroutine(registrarExperiencia(10));
					break;
				case 23:
					StartCoroutine(registrarExperiencia(3));
					break;
			}
		}
	}
	
	// obtiene la tabla de posiciones de los jugadores
	public virtual IEnumerator obtenerPuntajesJugadores()
	{
		gameObject.guiText.text = "Conectando...";
		WWW w1 = new WWW("http://www.arcade-portal.example/administrador/operacionesJuego.php?operacion=0&idJuego=" + PlayerPrefs.GetInt("idJuego"));
		yield return w1;
		if (w1.error != null)
		{
			gameObject.guiText.text = "error: " + w1.error;
		}
		else
		{
			string retorno = w1.text;
			gameObject.guiText.text = "retorno: " + retorno;
			string[] datos = retorno.Split("|"[0]);
			string tabla = string.Empty;
			{
				int i = 0;
				// Reads the reply in pairs and joins each pair with dots, so "A|120|B|90|" gives
				// "A...........120B...........90", with no separator between entries.
				while (i < (datos.Length - 1))
				{
					tabla += datos[i] + "..........." + datos[i + 1];
					i += 2;
				}
			}
			gameObject.guiText.text = "datos: " + tabla;
		}
	}
	
	// define un mensaje que se mostrará al usuario. Si se deja vacío,los mensajes por defecto apareceran.
	public virtual void definirMensaje(string mensaje)
	{
		// An empty message picks the default text from whether the stored id is -1.
		if (mensaje == string.Empty)
		{
			if (PlayerPrefs.GetInt("id") == -1)
			{
				mensajeBarraInferior = "You are not registered. To save your progress, ";
			}
			else
			{
				mensajeBarraInferior = "Welcome, " + PlayerPrefs.GetString("nombre");
			}
		}
		else
		{
			mensajeBarraInferior = mensaje;
		}
		gameObject.guiText.text = mensajeBarraInferior;
	}
	
	// si es guest muestra el boton de registrar cuenta
	public virtual void OnGUI()
	{
		if (PlayerPrefs.GetInt("id") == -1 && activarSymeliaSystem == true)
		{
			// A 200 by 15 button 210 pixels from the right edge, so it leaves a 10 pixel margin,
			// flush with the bottom.
			if (GUI.Button(new Rect(Screen.width - 210, Screen.height - 15, 200, 15), "register here"))
			{
				// These objects outlive scene loads, so they are destroyed by name before "Login"
				// loads.
				Destroy(GameObject.Find(".SymeliaGold"));
				Destroy(GameObject.Find(".ObtenerVariables"));
				Destroy(GameObject.Find("barraInferior"));
				Destroy(GameObject.Find("levelup"));
				Application.LoadLevel("Login");
			}
		}
	}
	
	// se utiliza para mostrar el texturaLevelUp
	public virtual void Update()
	{
		if (mostrandoLevelUp)
		{
			Rect inset = texturaLevelUp.pixelInset;
			// Each frame closes 4% of the remaining gap; a gap of 200 takes about 186 frames to
			// come within 0.1.
			inset.width = Mathf.Lerp(texturaLevelUp.pixelInset.width, anchoLevelUp, 0.04f);
			texturaLevelUp.pixelInset = inset;
			inset = texturaLevelUp.pixelInset;
			// A negative x of half the width keeps the texture centered as it grows.
			inset.x = -(texturaLevelUp.pixelInset.width / 2);
			texturaLevelUp.pixelInset = inset;
			// Once the width passes anchoLevelUp - 0.1 the animation stops and the texture is
			// hidden again by setting its width to 0.
			if (!(texturaLevelUp.pixelInset.width <= (anchoLevelUp - 0.1f)))
			{
				mostrandoLevelUp = false;
				inset = texturaLevelUp.pixelInset;
				inset.width = 0;
				texturaLevelUp.pixelInset = inset;
			}
		}
	}
}
