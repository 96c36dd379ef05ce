/*
 * Runs a level's rules and HUD. Once Start registers it with the Messenger, hit and death messages
 * reach it, and it passes damage to the plane's comportamientoNave or to the target's
 * comportamientoEnergia. A lethal hit also adds that target's points. OnGUI draws the counters and
 * result images. While intro is set, OnGUI pauses the game and steps through the instruction
 * texts, then iniciarNivel starts the clock. Update marks the level passed when no targets remain,
 * and five seconds later OnGUI saves progress and loads the summary scene.
 */
using UnityEngine;

[System.Serializable]
public class central : MonoBehaviour
{
	public int vidas = 3;
	public bool intro = false;
	public bool muerto = false;
	public int nivelResumen = 12;
	public bool pasado = false;
	public string url;

	/// <summary>
	/// Set by a lethal hit on an enemy or building; OnGUI then shows the target-destroyed image
	/// until destruidoTiempo seconds pass, and each new lethal hit restarts the count.
	/// </summary>
	private bool destruido = false;
	private float destruidoTiempo = 20f;
	private float destruidoTiempoActual = 0;

	public bool juegoIniciado = false;

	// The scene number being played, kept in the "escenaActual" pref like the map and summary do.
	public int escenaActual
	{
		get { return PlayerPrefs.GetInt("escenaActual"); }
		set { PlayerPrefs.SetInt("escenaActual", value); }
	}
	public Transform miNave;
	private comportamientoNave comp;

	/// <summary>
	/// Set when iniciarNivel runs; the HUD clock and the saved scene time are measured from it, so
	/// before the intro ends they count from level load.
	/// </summary>
	private float tiempoInicial;
	private float tiempoFinal = 0;

	public string[] instrucciones;

	public Texture[] instruccionesRetrato;
	/// <summary>
	/// Parallel to instrucciones: 0 means the portrait of the character chosen in the 'personaje'
	/// pref, and any other value indexes instruccionesRetrato directly.
	/// </summary>
	public int[] instruccionesRetratoIndice;

	public Texture descInstrucciones;

	private int instruccionesIndice = 0;

	public GUIText instruccionesTexto;
	public GUITexture instruccionesFondo;
	public bool pausa = false;
	public bool sonidoActivo = true;
	private int puntosActuales;
	private int indiceTexto;
	private string textoActual = string.Empty;

	public Texture missionAccomplished;
	public Texture targetDestroyed;
	public Texture youLost;
	private float muertoTiempoActual = 0;
	public float muertoTiempo = 5.0f;

	public void Awake()
	{
		puntosActuales = PlayerPrefs.GetInt("points", 0);
		PlayerPrefs.SetInt("vidas", 3);
		comp = miNave.GetComponent<comportamientoNave>();
		if (PlayerPrefs.GetInt("sonidoActivo", 1) == 0)
			sonidoActivo = false;
		// Announces the stored sound setting to listeners; this object only registers in Start, so
		// its own field is set directly above.
		new MessageJuegoSonido(sonidoActivo);
		if (QualitySettings.currentLevel == QualityLevel.Fastest)
		{
			GameObject agua = GameObject.Find("Nighttime Water");
			if (agua != null)
				((Behaviour)agua.GetComponent("Water")).enabled = false;
		}
	}

	public void _JuegoSonido(MessageJuegoSonido msg)
	{
		sonidoActivo = msg.activo;
		if (sonidoActivo)
			PlayerPrefs.SetInt("sonidoActivo", 1);
		else
			PlayerPrefs.SetInt("sonidoActivo", 0);
	}

	public void Start()
	{
		// escuchando varios mensajes
		Messenger.instance.Listen("edificioGolpe", this);
		Messenger.instance.Listen("enemigoGolpe", this);
		Messenger.instance.Listen("naveGolpe", this);
		Messenger.instance.Listen("naveMuerte", this);
		Messenger.instance.Listen("juegoPausa", this);
		Messenger.instance.Listen("juegoSonido", this);
	}

	public void _JuegoPausa(MessageJuegoPausa msg)
	{
		// A time scale of 0 also makes deltaTime 0, so the death and target timers in OnGUI stop
		// along with motion.
		pausa = msg.pausa;
		if (pausa)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
	}

	public void _NaveGolpe(MessageNaveGolpe msg)
	{
		comp.OnDamage(msg.golpe);
	}

	public void _NaveMuerte()
	{
		// The field and the 'vidas' pref both start from 3 each level and drop together.
		vidas--;
		PlayerPrefs.SetInt("vidas", PlayerPrefs.GetInt("vidas") - 1);
		comp.StartCoroutine(comp.naveMuerte());
	}

	public void _EnemigoGolpe(MessageEnemigoGolpe msg)
	{
		// The lethal test uses energy before OnDamage reduces it: with energia 100, a hit of 100
		// counts as destroyed and awards points, but a hit of 99 does not.
		if (msg.golpe >= msg.enemigo.GetComponent<comportamientoEnergia>().energia)
		{
			destruido = true;
			destruidoTiempoActual = 0;
			puntosActuales += msg.enemigo.GetComponent<comportamientoEnergia>().points;
		}

		msg.enemigo.GetComponent<comportamientoEnergia>().OnDamage(msg.golpe);
	}

	public void _EdificioGolpe(MessageEdificioGolpe msg)
	{
		if (msg.golpe >= msg.edificio.GetComponent<comportamientoEnergia>().energia)
		{
			destruido = true;
			destruidoTiempoActual = 0;
			puntosActuales += msg.edificio.GetComponent<comportamientoEnergia>().points;
		}

		msg.edificio.GetComponent<comportamientoEnergia>().OnDamage(msg.golpe);
	}

	public void iniciarNivel()
	{
		// Starts the clock, enables the camera's comportamientoMenu and plays its audio only when
		// sound is on.
		tiempoInicial = Time.timeSinceLevelLoad;
		Camera.main.GetComponent<comportamientoMenu>().enabled = true;
		if (sonidoActivo)
			Camera.main.GetComponent<AudioSource>().Play();
	}

	public void mostrarTexto(GUIText textoGUI, string texto, int lentitud)
	{
		// Each call with the same text advances one step and shows indiceTexto / lentitud
		// characters, capped at the full length, so lentitud must be above zero. With 'ab' and
		// lentitud 2, successive calls show '', '', 'a', 'a', 'ab', then stay at 'ab'.
		if (textoActual != texto)
		{
			textoActual = texto;
			indiceTexto = 0;
		}
		else
			indiceTexto++;

		if (indiceTexto > texto.Length * lentitud)
			indiceTexto = texto.Length * lentitud;
		textoGUI.text = texto.Substring(0, indiceTexto / lentitud);
	}

	public void OnGUI()
	{
		escribeIndicadores();

		if (vidas <= 0)
		{
			// Counts time after the last life is lost; the defeat image shows for muertoTiempo
			// seconds, then plane selection loads. OnGUI runs for several events a frame, so the
			// time is counted on the repaint alone.
			if (Event.current.type == EventType.Repaint)
				muertoTiempoActual += Time.deltaTime;
			if (muertoTiempoActual < muertoTiempo)
				GUI.Box(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 130, 200, 50), youLost, GUIStyle.none);
			else
				Application.LoadLevel("seleccionAvion");
		}

		if (destruido)
		{
			GUI.Box(new Rect(Screen.width / 2 - 75, Screen.height / 2 + 65, 150, 25), targetDestroyed, GUIStyle.none);
			if (Event.current.type == EventType.Repaint)
				destruidoTiempoActual += Time.deltaTime;
			if (destruidoTiempoActual > destruidoTiempo)
			{
				destruido = false;
				destruidoTiempoActual = 0;
			}
		}

		// mostrando el panel de instrucciones
		if (intro)
		{
			// The pause request repeats on each GUI event until _JuegoPausa sets pausa from the
			// delivered message.
			if (!pausa)
				new MessageJuegoPausa(true);
			if (instruccionesRetratoIndice[instruccionesIndice] == 0)
				GUI.Box(new Rect(Screen.width / 2 - 200, Screen.height - 130, 100, 100), instruccionesRetrato[PlayerPrefs.GetInt("personaje")]);
			else
				GUI.Box(new Rect(Screen.width / 2 - 200, Screen.height - 130, 100, 100), instruccionesRetrato[instruccionesRetratoIndice[instruccionesIndice]]);
			mostrarTexto(instruccionesTexto, instrucciones[instruccionesIndice], 2);
			if (GUI.Button(new Rect(Screen.width / 2 + 40, Screen.height - 50, 100, 20), "Continue..."))
			{
				// After the last text, the game is unpaused, the level starts, and the text and
				// its background are hidden.
				instruccionesIndice++;
				indiceTexto = 0;
				if (instruccionesIndice >= instrucciones.Length)
				{
					intro = false;
					new MessageJuegoPausa(false);
					iniciarNivel();
					instruccionesTexto.text = string.Empty;
					instruccionesFondo.guiTexture.enabled = false;
				}
			}
		}
		else if (pasado)
		{
			if (tiempoFinal == 0)
				tiempoFinal = Time.timeSinceLevelLoad - tiempoInicial;
			// For example, scene 3 cleared in 95.7 s saves 95 under 'tiempoEscena3' five seconds
			// later.
			if (Time.timeSinceLevelLoad - tiempoInicial - tiempoFinal > 5)
			{
				// Guardamos el progreso
				PlayerPrefs.SetInt("missileAmmo", comp.misiles);
				PlayerPrefs.SetInt("points", puntosActuales);
				PlayerPrefs.SetInt("tiempoEscena" + PlayerPrefs.GetInt("escenaActual"), (int)tiempoFinal);

				Application.LoadLevel("Resumen");
			}
		}

		if (pasado)
			GUI.Box(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 130, 200, 50), missionAccomplished, GUIStyle.none);
	}

	public void escribeIndicadores()
	{
		if (!pausa)
		{
			if (miNave != null)
			{
				GUI.Label(new Rect(Screen.width / 2 - 5, 28, 50, 20), "" + Mathf.Round(miNave.position.y));
				GUI.Label(new Rect(Screen.width / 2 + 50, 28, 50, 20), "" + miNave.gameObject.GetComponent<comportamientoNave>().alturaMuerte);

				GUI.Label(new Rect(Screen.width / 2 - 10, 48, 50, 20), "" + Mathf.Round(miNave.gameObject.GetComponent<comportamientoNave>().distancia));
				GUI.Label(new Rect(Screen.width / 2 + 45, 48, 50, 20), "" + miNave.gameObject.GetComponent<comportamientoNave>().distanciaMuerte);
			}

			string s = string.Empty;
			// Left-pads the score to five digits: 7 becomes '00007' and 1234 becomes '01234'.
			if (puntosActuales < 10)
				s = "0000";
			else if (puntosActuales < 100)
				s = "000";
			else if (puntosActuales < 1000)
				s = "00";
			else if (puntosActuales < 10000)
				s = "0";
			GUI.Label(new Rect(Screen.width - 70, 123, 100, 20), s + puntosActuales);
			GUI.Label(new Rect(130, 50, 40, 20), "" + vidas);
			int segundos = Mathf.CeilToInt(Time.timeSinceLevelLoad - tiempoInicial);
			GUI.Label(new Rect(30, 50, 40, 20), convertirTiempo(segundos));
		}
	}

	public string convertirTiempo(int segundos)
	{
		// 125 seconds gives '02:05'; minutes are only padded, so 100 or more show three digits.
		int min = segundos / 60;
		segundos -= min * 60;

		string tempSeg = string.Empty;
		if (segundos < 10)
			tempSeg = "0" + segundos;
		else
			tempSeg = "" + segundos;

		string tempMin = string.Empty;
		if (min < 10)
			tempMin = "0" + min;
		else
			tempMin = "" + min;
		return string.Empty + tempMin + ":" + tempSeg;
	}

	public void Update()
	{
		// Once no 'edificio' or 'enemigo' object remains, the level-passed message is sent only on
		// the first frame, and pasado stays true.
		int r = comprobarEnemigos();
		if (r == 0)
		{
			if (!pasado)
				new MessageNivelPasado();
			pasado = true;
			print("pasado");
		}
	}

	public int comprobarEnemigos()
	{
		GameObject[] arrayEdificio = GameObject.FindGameObjectsWithTag("edificio");
		GameObject[] arrayEnemigos = GameObject.FindGameObjectsWithTag("enemigo");
		return arrayEnemigos.Length + arrayEdificio.Length;
	}
}
