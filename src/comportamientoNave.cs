/*
 * Flies and arms the player's plane in a Unity scene: Awake reads saved upgrade levels and
 * settings, derives speed, health, lock time and health bar width from them, and tints the model;
 * Update moves, steers and fires while not paused; LateUpdate places enemy and lock reticles.
 * Health, lock state and the pause flag are shared fields that several methods read and write.
 * Damage goes through OnDamage and actualizarBarra, and leaving the allowed height or radius
 * invokes destruirNave on the "colisionador" component. naveMuerte is a coroutine that either
 * respawns the plane at its starting pose after three seconds or destroys it when no lives are
 * left in PlayerPrefs.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript;
using System.Collections;
using System.Collections.Generic;

[System.Serializable()]
public class comportamientoNave : MonoBehaviour {
	/// <summary>
	/// Copies the message's sound flag and, if this object has an AudioSource, enables or disables
	/// it to match; with no AudioSource only the flag changes.
	/// </summary>
	public virtual void _JuegoSonido (MessageJuegoSonido msg)
	{
		this.sonidoActivo = msg.activo;
		object t = this.gameObject.GetComponent (typeof(UnityEngine.AudioSource));
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator (t, null)) {
			Boo.Lang.Runtime.RuntimeServices.SetProperty (t, "enabled", this.sonidoActivo);
		}
	}
	public virtual void Start ()
	{
		// Registers this component with the shared Messenger under the pause and sound channel
		// names; _JuegoPausa and _JuegoSonido take the message types whose fields they copy.
		Messenger.instance.Listen ("juegoPausa", this);
		Messenger.instance.Listen ("juegoSonido", this);
	}
	public virtual void _JuegoPausa (MessageJuegoPausa msg)
	{
		// While pausa is true, Update skips all input, firing and movement.
		this.pausa = msg.pausa;
	}

	/// <summary>
	/// Overwritten in Awake from the saved speed level, so this initial value is replaced before
	/// the first Update.
	/// </summary>
	private float velocidadMaxima = 90;
	private float velocidadSmooth = 1.0F;
	private float anguloSmooth = 75.0F;
	public int misiles = 8;
	/// <summary>
	/// Not consumed when firing; machine guns are limited only by tiempoDisparo.
	/// </summary>
	private int balas = 1000;
	private float anguloY;
	private float velocidadActual;
	public GameObject bala;
	public GameObject misil;
	public float tiempoDisparo = 1;
	private float tiempoDisparoActual;
	public float tiempoMisil = 1;
	private float tiempoMisilActual;
	/// <summary>
	/// Seconds a target must stay near screen center before it becomes locked; Awake shortens it by
	/// up to two seconds.
	/// </summary>
	private float tiempoLock = 3;
	private bool pausa = false;
	private float tiempoLockActual;
	/// <summary>
	/// locking is the current lock candidate, and locked is the confirmed target handed to the next
	/// missile.
	/// </summary>
	private GameObject locking;
	private GameObject locked;
	/// <summary>
	/// controlFacil says whether the alternate control mode may be used at all; controlFacilActivo
	/// says whether it is currently in use.
	/// </summary>
	private bool controlFacil = false;
	private bool controlFacilActivo = false;
	/// <summary>
	/// Holds a fraction until Awake turns it into an absolute boost speed.
	/// </summary>
	private float velocidadBoost = 0.8F;
	public GameObject humoBala;
	private float tiempoHumo = 0.02F;
	private float tiempoHumoActual;
	public float distanciaAdvertencia = 150;
	public float distanciaMuerte = 200;
	public float alturaAdvertencia = 60;
	public float alturaMuerte = 70;
	public int energiaNave = 2000;
	public GUITexture barraVida;
	public GUITexture barraVidaFondo;
	public int energiaInicial;
	/// <summary>
	/// Full width in pixels of the health bar after Awake has scaled it, used as the 100% width.
	/// </summary>
	private int anchoBarra;
	public float distancia;
	public GUITexture muestraMira;
	/// <summary>
	/// One reticle per enemy slot; index i follows the i-th object tagged "enemigo".
	/// </summary>
	private GUITexture[] mirasEnEnemigos;
	public int radioDeteccion;
	public GUITexture miraEnLocking;
	private Vector3 posicionInicial;
	private Quaternion rotacionInicial;
	/// <summary>
	/// Pitch input multiplier, 1 for normal and -1 for inverted; invertido_b mirrors it for the GUI
	/// toggle.
	/// </summary>
	private int invertido = 1;
	private bool invertido_b = false;
	private bool musica = true;
	private bool sonidoActivo = true;
	public Texture goBack;
	public Texture goDown;
	private float ataque;
	private float defensa;
	public float energia;
	private float velocidad;
	private float machinegunNivel;
	private float missileNivel;
	private int avion;
	private int radar;
	private int detector;
	private int machineguns;

	public virtual void Awake ()
	{
		invertido = PlayerPrefs.GetInt ("invertido", 1);
		// The toggle starts as the saved sign, so its first GUI pass keeps the preference.
		invertido_b = (invertido == -1);
		avion = PlayerPrefs.GetInt ("avion", 1);
		radar = PlayerPrefs.GetInt ("radar", 0);
		detector = PlayerPrefs.GetInt ("detector", 0);
		machineguns = PlayerPrefs.GetInt ("machineguns", 1);
		// Upgrade keys are suffixed with avion + 1, so avion = 1 reads "ataque2", "defensa2" and
		// so on; each level defaults to 1.
		ataque = PlayerPrefs.GetInt ("ataque" + (avion + 1), 1);
		defensa = PlayerPrefs.GetInt ("defensa" + (avion + 1), 1);
		energia = PlayerPrefs.GetInt ("energia" + (avion + 1), 1);
		velocidad = PlayerPrefs.GetInt ("velocidad" + (avion + 1), 1);
		machinegunNivel = PlayerPrefs.GetInt ("machinegunNivel" + (avion + 1), 1);
		missileNivel = PlayerPrefs.GetInt ("missileNivel" + (avion + 1), 1);
		misiles = PlayerPrefs.GetInt ("missileAmmo", 8);
		// avion values 1, 2 and 3 each pick their own tint; any other value keeps this default
		// color.
		Color c = new Color (0.183F, 0.402F, 0.648F);
		if (avion == 1) {
			c = new Color (0.39F, 0.546F, 0.277F);
		} else {
			if (avion == 2) {
				c = new Color (0.433F, 0.117F, 0.085F);
			} else {
				if (avion == 3) {
					c = new Color (1.0F, 1.0F, 0.4F);
				}
			}
		}
		// Each named child is recolored; parts with two materials get both slots set.
		this.transform.Find ("GameObject/HornWing").renderer.materials [(0)].color = c;
		this.transform.Find ("GameObject/HornWing").renderer.materials [(1)].color = c;
		this.transform.Find ("GameObject/HornRfl3").renderer.materials [(0)].color = c;
		this.transform.Find ("GameObject/HornRfl3").renderer.materials [(1)].color = c;
		this.transform.Find ("GameObject/HornLfl2").renderer.materials [(0)].color = c;
		this.transform.Find ("GameObject/HornLfl2").renderer.materials [(1)].color = c;
		this.transform.Find ("GameObject/HornCono").renderer.material.color = c;
		this.transform.Find ("GameObject/HornCon2").renderer.material.color = c;
		this.transform.Find ("GameObject/HornLfl20").renderer.materials [(0)].color = c;
		this.transform.Find ("GameObject/HornLfl20").renderer.materials [(1)].color = c;
		this.transform.Find ("GameObject/HornLfl3").renderer.materials [(0)].color = c;
		this.transform.Find ("GameObject/HornLfl3").renderer.materials [(1)].color = c;
		this.transform.Find ("GameObject/HornRudd ").renderer.material.color = c;
		this.transform.Find ("GameObject/HornRRud").renderer.material.color = c;
		this.transform.Find ("GameObject/HornLRud").renderer.material.color = c;
		this.transform.Find ("GameObject/HornFus2").renderer.material.color = c;
		this.transform.Find ("GameObject/HornEsta").renderer.materials [(0)].color = c;
		this.transform.Find ("GameObject/HornEsta").renderer.materials [(1)].color = c;
		if (radar == 0) {
			// Without a bought radar the scene object named "radar" is deactivated for this level.
			GameObject.Find ("radar").active = false;
		}
		if (detector == 0) {
			Boo.Lang.Runtime.RuntimeServices.SetProperty (this.gameObject.GetComponent ("comportamientoDetector"), "enabled", false);
		}
		// Levels are scaled against 20: velocidad 20 gives 30 + 50 = 80 top speed and lock time 3
		// - 2 = 1 s, while velocidad 1 gives 32.5 and 2.9 s.
		velocidadMaxima = (30 + ((50 * velocidad) / 20));
		tiempoLock -= (2 * (velocidad / 20));
		// energia 20 gives 500 + 1500 = 2000 health; energia 1 gives 575, truncated to int.
		energiaNave = ((int)((500 + ((1500 * energia) / 20))));
		Rect c1 = this.barraVida.pixelInset;
		// The bar keeps 30% of its width at minimum and grows linearly: energia 20 gives factor
		// 1.0, energia 1 gives 0.335. The background bar gets the same factor.
		c1.width = (this.barraVida.pixelInset.width * (0.3F + (0.7F * (energia / 20))));
		this.barraVida.pixelInset = c1;
		float v1 = (this.barraVidaFondo.pixelInset.width * (0.3F + (0.7F * (energia / 20))));
		Rect c2 = this.barraVidaFondo.pixelInset;
		c2.width = v1;
		this.barraVidaFondo.pixelInset = c2;
		if (1 == PlayerPrefs.GetInt ("controlFacil")) {
			controlFacil = true;
		}
		// Boost is 80% above top speed, for example 80 becomes 144.
		velocidadBoost = (velocidadMaxima * (velocidadBoost + 1));
		GameObject[] enemigos = GameObject.FindGameObjectsWithTag ("enemigo");
		// Sized to the enemies present at load; agregarEnemigo grows it later by one.
		mirasEnEnemigos = new GUITexture[enemigos.Length];
		for (int i1 = 0; i1 < mirasEnEnemigos.Length; ++i1) {
			mirasEnEnemigos [i1] = (GUITexture)UnityEngine.Object.Instantiate (muestraMira);
		}
		// Read after the width was scaled above, so a full bar keeps the scaled width.
		anchoBarra = ((int)(this.barraVida.pixelInset.width));
		// Saved so respawns in naveMuerte can restore health and the bar ratio can be computed.
		energiaInicial = energiaNave;
		posicionInicial = this.transform.position;
		rotacionInicial = this.transform.rotation;
		if (1 == PlayerPrefs.GetInt ("musica", 1)) {
			musica = true;
		} else {
			musica = false;
		}
		activarMusica (PlayerPrefs.GetInt ("musica", 1));
	}
	public virtual IEnumerator naveMuerte ()
	{
		// Turns off the main camera's comportamientoCamara2 "activa" flag and pauses control for
		// the whole sequence.
		Boo.Lang.Runtime.RuntimeServices.SetProperty (UnityEngine.Camera.main.GetComponent ("comportamientoCamara2"), "activa", false);
		pausa = true;
		// The lives count is only read here, so whatever lowers "vidas" must do so elsewhere.
		if (PlayerPrefs.GetInt ("vidas") > 0) {
			this.transform.position = posicionInicial;
			this.transform.rotation = rotacionInicial;
			energiaNave = energiaInicial;
			// Pose and health are reset first, then the lock state is cleared and control returns
			// only after the three-second wait.
			yield return new WaitForSeconds (3);
			locked = null;
			locking = null;
			energiaNave = energiaInicial;
			actualizarBarra ();
			pausa = false;
			Boo.Lang.Runtime.RuntimeServices.SetProperty (UnityEngine.Camera.main.GetComponent ("comportamientoCamara2"), "activa", true);
		} else {
			UnityEngine.Object.Destroy (this.gameObject);
		}
	}
	/// <summary>
	/// Destroys every existing reticle and builds a fresh set one larger, so each call adds exactly
	/// one slot.
	/// </summary>
	public virtual void agregarEnemigo ()
	{
		foreach (GUITexture o in mirasEnEnemigos) {
			UnityEngine.Object.Destroy (o.gameObject);
		}
		mirasEnEnemigos = new GUITexture[mirasEnEnemigos.Length + 1];
		for (int i1 = 0; i1 < mirasEnEnemigos.Length; ++i1) {
			mirasEnEnemigos [i1] = (GUITexture)UnityEngine.Object.Instantiate (muestraMira);
		}
	}
	public virtual void actualizarBarra ()
	{
		// Integer arithmetic: anchoBarra 200, energiaNave 1000 and energiaInicial 2000 give 100
		// px. It relies on energiaInicial being nonzero, and negative health clamps to zero width.
		int ancho = (anchoBarra * energiaNave) / energiaInicial;
		if (ancho < 0) {
			ancho = 0;
		}
		Rect c1 = this.barraVida.pixelInset;
		c1.width = ancho;
		this.barraVida.pixelInset = c1;
	}
	public virtual void OnDamage (float golpe)
	{
		// Defense scales damage by 1.1 - defensa/20: defensa 1 gives 1.05, defensa 10 turns a hit
		// of 100 into 60, and defensa 20 gives 0.1.
		golpe *= ((float)(1.1 - (defensa / 20)));
		energiaNave = ((int)((energiaNave - golpe)));
		actualizarBarra ();
		if (energiaNave <= 0) {
			// At zero or below, destruction is delegated to the "colisionador" component on the
			// "collider" child.
			UnityScript.Lang.UnityRuntimeServices.Invoke (this.transform.Find ("collider").GetComponent ("colisionador"), "destruirNave", new object[] {  }, typeof(MonoBehaviour));
		}
	}
	public virtual void OnGUI ()
	{
		// OnGUI runs on every GUI event, even while pausa is set, so the out-of-bounds checks
		// below also apply during pause.
		string s;
		s = string.Empty;
		if (controlFacilActivo) {
			s = "Adv. Control(c)";
		} else {
			s = "Reg. Control(c)";
		}
		// The mode button is drawn only when the saved "controlFacil" preference was 1.
		if (controlFacil && GUI.Button (new Rect ((UnityEngine.Screen.width - 125), 125, 100, 17), s)) {
			controlFacilActivo = !controlFacilActivo;
		}
		GUI.Label (new Rect ((UnityEngine.Screen.width - 70), 100, 100, 20), string.Empty + misiles);
		invertido_b = GUI.Toggle (new Rect ((UnityEngine.Screen.width - 120), 145, 100, 20), invertido_b, "Invert control");
		// The preference is written only when the toggle disagrees with invertido, so an unchanged
		// toggle does not write each frame.
		if (invertido_b && (invertido == 1)) {
			invertido = -1;
			PlayerPrefs.SetInt ("invertido", -1);
		} else {
			if (!invertido_b && (invertido == -1)) {
				invertido = 1;
				PlayerPrefs.SetInt ("invertido", 1);
			}
		}
		musica = GUI.Toggle (new Rect ((UnityEngine.Screen.width - 120), 160, 100, 20), musica, "Music");
		// The music state is written and applied on every GUI event, whether or not the toggle
		// changed.
		if (musica) {
			PlayerPrefs.SetInt ("musica", 1);
			activarMusica (1);
		} else {
			if (!musica) {
				PlayerPrefs.SetInt ("musica", 0);
				activarMusica (0);
			}
		}
		// Above alturaMuerte the plane is destroyed; between alturaAdvertencia and alturaMuerte a
		// blinking "go down" texture is drawn.
		if (!(this.transform.position.y <= alturaAdvertencia)) {
			if (!(this.transform.position.y <= alturaMuerte)) {
				UnityScript.Lang.UnityRuntimeServices.Invoke (this.transform.Find ("collider").GetComponent ("colisionador"), "destruirNave", new object[] {  }, typeof(MonoBehaviour));
			} else {
				// (2 * t) % 1 rounds to 0 for fractions up to 0.5, so the warning shows about 0.25
				// s out of every 0.5 s: at t = 1.1 the value 0.2 shows it, and at t = 1.3 the
				// value 0.6 hides it.
				if (Mathf.RoundToInt ((2 * Time.timeSinceLevelLoad) % 1) == 0) {
					GUI.Box (new Rect (UnityEngine.Screen.width / 2 - 75, UnityEngine.Screen.height / 2 - 90, 150, 25), goDown, GUIStyle.none);
				}
			}
		}
		// The plane may fly freely within distanciaAdvertencia of the world origin, gets a warning
		// up to distanciaMuerte, and is destroyed beyond it.
		distancia = Vector3.Distance (Vector3.zero, this.transform.position);
		if (!(distancia <= distanciaAdvertencia)) {
			if (!(distancia <= distanciaMuerte)) {
				UnityScript.Lang.UnityRuntimeServices.Invoke (this.transform.Find ("collider").GetComponent ("colisionador"), "destruirNave", new object[] {  }, typeof(MonoBehaviour));
			} else {
				if (Mathf.RoundToInt ((2 * Time.timeSinceLevelLoad) % 1) == 0) {
					GUI.Box (new Rect (UnityEngine.Screen.width / 2 - 75, UnityEngine.Screen.height / 2 - 110, 150, 25), goBack, GUIStyle.none);
				}
			}
		}
	}
	public virtual void activarMusica (int act)
	{
		// Music is only turned on while the "sonidoActivo" preference is 1, on by default. Turning
		// it off sets the camera's volume to 0 unconditionally.
		if (1 == act) {
			if (1 == PlayerPrefs.GetInt ("sonidoActivo", 1)) {
				Boo.Lang.Runtime.RuntimeServices.SetProperty (((object)UnityEngine.Camera.main.GetComponent ("AudioSource")), "volume", 1);
			}
		} else {
			Boo.Lang.Runtime.RuntimeServices.SetProperty (((object)UnityEngine.Camera.main.GetComponent ("AudioSource")), "volume", 0);
		}
	}
	public virtual void Update ()
	{
		if (!pausa) {
			if (controlFacil && Input.GetButtonUp ("Control")) {
				controlFacilActivo = !controlFacilActivo;
			}
			// Both cooldown timers accrue only while not paused.
			tiempoDisparoActual += Time.deltaTime;
			tiempoMisilActual += Time.deltaTime;
			// The gun fires once the trigger is held and more than tiempoDisparo has passed; the
			// timer resets after a volley.
			if ((Input.GetAxisRaw ("Fire1") != 0) && !(tiempoDisparoActual <= tiempoDisparo)) {
				object t;
				// machineguns 2 fires the left and right barrels, 1 fires only the center, and 3
				// fires all three.
				if (machineguns > 1) {
					t = UnityEngine.Object.Instantiate (bala, (this.transform.position - this.transform.up) + this.transform.forward * 15 - this.transform.right, this.transform.rotation);
					// Each bullet's base golpe is scaled by 0.5 + (ataque/2 + machinegunNivel)/20,
					// for example ataque 10 with nivel 5 gives 1.0.
					Boo.Lang.Runtime.RuntimeServices.SetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (t, "GetComponent", new object[] { "comportamientoBala" }), "golpe", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_Multiply", UnityScript.Lang.UnityRuntimeServices.GetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (t, "GetComponent", new object[] { "comportamientoBala" }), "golpe"), (0.5F + (((ataque / 2) + machinegunNivel) / 20))));
				}
				object x;
				if (machineguns > 1) {
					x = UnityEngine.Object.Instantiate (bala, (this.transform.position - this.transform.up) + this.transform.forward * 15 + this.transform.right, this.transform.rotation);
					Boo.Lang.Runtime.RuntimeServices.SetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (x, "GetComponent", new object[] { "comportamientoBala" }), "golpe", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_Multiply", UnityScript.Lang.UnityRuntimeServices.GetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (x, "GetComponent", new object[] { "comportamientoBala" }), "golpe"), (0.5F + (((ataque / 2) + machinegunNivel) / 20))));
				}
				if ((machineguns == 1) || (machineguns == 3)) {
					object y;
					y = UnityEngine.Object.Instantiate (bala, (this.transform.position - this.transform.up) + this.transform.forward * 15, this.transform.rotation);
					Boo.Lang.Runtime.RuntimeServices.SetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (y, "GetComponent", new object[] { "comportamientoBala" }), "golpe", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_Multiply", UnityScript.Lang.UnityRuntimeServices.GetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (y, "GetComponent", new object[] { "comportamientoBala" }), "golpe"), (0.5F + (((ataque / 2) + machinegunNivel) / 20))));
				}
				tiempoDisparoActual = 0;
			}
			if ((Input.GetAxisRaw ("Fire2") != 0) && (!(tiempoMisilActual <= tiempoMisil) && (misiles > 0))) {
				object z;
				z = UnityEngine.Object.Instantiate (misil, (this.transform.position - this.transform.up) + this.transform.forward * 10, this.transform.rotation);
				// Missile damage is scaled by 1 + (ataque/2 + missileNivel)/20, so ataque 10 with
				// nivel 10 gives 1.75.
				Boo.Lang.Runtime.RuntimeServices.SetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (z, "GetComponent", new object[] { "comportamientoMisil" }), "golpe", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_Multiply", UnityScript.Lang.UnityRuntimeServices.GetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (z, "GetComponent", new object[] { "comportamientoMisil" }), "golpe"), (1 + (((ataque / 2) + missileNivel) / 20))));
				// Only a confirmed lock is passed to the missile. Firing always clears both the
				// candidate and the lock, so the next missile needs a new lock.
				if (locked != null) {
					Boo.Lang.Runtime.RuntimeServices.SetProperty (Boo.Lang.Runtime.RuntimeServices.Invoke (z, "GetComponent", new object[] { "comportamientoMisil" }), "locked", locked);
				}
				locked = null;
				locking = null;
				tiempoMisilActual = 0;
				misiles = (misiles - 1);
			}
			if (!controlFacilActivo) {
				// Standard mode pitches about the local right axis and yaws by editing the Euler y
				// angle directly.
				this.transform.Rotate (Vector3.right * invertido * Input.GetAxis ("Vertical") * anguloSmooth * Time.deltaTime);
				float f1 = (this.transform.eulerAngles.y + anguloSmooth * Input.GetAxis ("Horizontal") * Time.deltaTime);
				Vector3 v1;
				v1 = this.transform.eulerAngles;
				v1.y = f1;
				this.transform.eulerAngles = v1;
				// Both branches apply the same formula: while bank z is within 90° of level (z <
				// 90 or z > 270), horizontal input banks the plane opposite to the yaw direction.
				// Beyond that, banking stops growing.
				if (!(Input.GetAxis ("Horizontal") >= 0) && (this.transform.eulerAngles.z > 270 || !(this.transform.eulerAngles.z >= 90))) {
					float f3 = (this.transform.eulerAngles.z - anguloSmooth * Input.GetAxis ("Horizontal") * Time.deltaTime);
					Vector3 v2;
					v2 = this.transform.eulerAngles;
					v2.z = f3;
					this.transform.eulerAngles = v2;
				}
				if (!(Input.GetAxis ("Horizontal") <= 0) && (this.transform.eulerAngles.z > 270 || !(this.transform.eulerAngles.z >= 90))) {
					float f5 = (this.transform.eulerAngles.z - anguloSmooth * Input.GetAxis ("Horizontal") * Time.deltaTime);
					Vector3 v3;
					v3 = this.transform.eulerAngles;
					v3.z = f5;
					this.transform.eulerAngles = v3;
				}
				// With no horizontal input the bank eases back toward level, toward 360 when z is
				// above 260 and toward 0 otherwise, at a rate of 3 * deltaTime.
				if (Input.GetAxis ("Horizontal") == 0) {
					int zObjetivo = 0;
					if (!(this.transform.eulerAngles.z <= 260)) {
						zObjetivo = 360;
					}
					float f7 = Mathf.Lerp (this.transform.eulerAngles.z, zObjetivo, 3 * Time.deltaTime);
					Vector3 v4;
					v4 = this.transform.eulerAngles;
					v4.z = f7;
					this.transform.eulerAngles = v4;
				}
				// Pitch is kept out of the steep bands: x between 270 and 280 snaps to 280, and
				// between 80 and 90 snaps to 80.
				if (!(this.transform.eulerAngles.x >= 280)) {
					if (!(this.transform.eulerAngles.x <= 270)) {
						Vector3 v5;
						v5 = this.transform.eulerAngles;
						v5.x = 280;
						this.transform.eulerAngles = v5;
					}
				}
				if (!(this.transform.eulerAngles.x <= 80)) {
					if (!(this.transform.eulerAngles.x >= 90)) {
						Vector3 v6;
						v6 = this.transform.eulerAngles;
						v6.x = 80;
						this.transform.eulerAngles = v6;
					}
				}
			} else {
				// Alternate mode rotates pitch and roll locally, faster than standard mode, and
				// then derives yaw from the current bank.
				this.transform.Rotate (new Vector3 (anguloSmooth * 1.5F * invertido * Input.GetAxis ("Vertical") * Time.deltaTime, 0.0F, -anguloSmooth * 2 * Input.GetAxis ("Horizontal") * Time.deltaTime));
				anguloY = this.transform.eulerAngles.z;
				// Yaw is derived only when pitch is not exactly straight up or down.
				if ((this.transform.eulerAngles.x != 90) && (this.transform.eulerAngles.x != 270)) {
					// For bank z below 90, heading turns at 50 * z/90 degrees per second, so z =
					// 45 gives 25 °/s.
					if (!(anguloY >= 90)) {
						float f11 = (this.transform.eulerAngles.y - 50 * anguloY / 90 * Time.deltaTime);
						Vector3 v7;
						v7 = this.transform.eulerAngles;
						v7.y = f11;
						this.transform.eulerAngles = v7;
					}
					if (!(anguloY < 90) && !(anguloY > 180)) {
						float f13 = (this.transform.eulerAngles.y - 50 * (180 - anguloY) / 90 * Time.deltaTime);
						Vector3 v8;
						v8 = this.transform.eulerAngles;
						v8.y = f13;
						this.transform.eulerAngles = v8;
					}
					// For z in (180, 270], the term 180 - z is negative, so heading increases: z =
					// 225 gives +25 °/s.
					if (!(anguloY <= 180) && !(anguloY > 270)) {
						float f15 = (this.transform.eulerAngles.y - 50 * (180 - anguloY) / 90 * Time.deltaTime);
						Vector3 v9;
						v9 = this.transform.eulerAngles;
						v9.y = f15;
						this.transform.eulerAngles = v9;
					}
					// Above 270, heading increases by 50 * (360 - z)/90 per second, so it tapers
					// to zero as the plane levels out.
					if (!(anguloY <= 270)) {
						float f17 = (this.transform.eulerAngles.y + 50 * (360 - anguloY) / 90 * Time.deltaTime);
						Vector3 v10;
						v10 = this.transform.eulerAngles;
						v10.y = f17;
						this.transform.eulerAngles = v10;
					}
				}
			}
			if (Input.GetAxis ("Boost") != 0) {
				velocidadActual = velocidadBoost;
				// While boosting, two smoke puffs spawn behind the wings each time more than
				// tiempoHumo (0.02 s) has accumulated.
				tiempoHumoActual += Time.deltaTime;
				if (!(tiempoHumoActual <= tiempoHumo)) {
					UnityEngine.Object.Instantiate (humoBala, (this.transform.position - 2.5F * this.transform.forward) - 0.3F * this.transform.right, Quaternion.identity);
					UnityEngine.Object.Instantiate (humoBala, (this.transform.position - 2.5F * this.transform.forward) + 0.3F * this.transform.right, Quaternion.identity);
					tiempoHumoActual = 0;
				}
			} else {
				velocidadActual = velocidadMaxima;
			}
			// The plane always moves forward at either boost or top speed; there is no slower
			// speed.
			this.transform.position = this.transform.position + this.transform.forward * velocidadActual * Time.deltaTime;
			if (locked == null) {
				GameObject.Find ("display").guiText.text = string.Empty;
			} else {
				// With a lock, the muestraMira template is moved to the target's screen point
				// offset by 300 and 225 pixels.
				float value4 = ((float)(UnityEngine.Camera.main.WorldToScreenPoint (locked.transform.position).x - 300));
				Rect c3;
				c3 = this.muestraMira.guiTexture.pixelInset;
				c3.x = value4;
				this.muestraMira.guiTexture.pixelInset = c3;
				float value5 = ((float)(UnityEngine.Camera.main.WorldToScreenPoint (locked.transform.position).y - 225));
				Rect c4;
				c4 = this.muestraMira.guiTexture.pixelInset;
				c4.y = value5;
				this.muestraMira.guiTexture.pixelInset = c4;
			}
		}
	}
	public virtual void LateUpdate ()
	{
		// Reticles and lock state are refreshed after Update has moved the plane, so they match
		// this frame's camera view.
		localizarEnemigos ();
		// The lock reticle follows the confirmed target when there is one, otherwise a candidate
		// whose timer has started, and otherwise it sits centered.
		if ((!(locking == null) && tiempoLockActual > 0) || locked != null) {
			object t;
			t = null;
			if (locked != null) {
				t = UnityEngine.Camera.main.WorldToScreenPoint (locked.transform.position);
			} else {
				t = UnityEngine.Camera.main.WorldToScreenPoint (locking.transform.position);
			}
			// Converts the screen point to an offset from screen center, matching the offsets
			// localizarEnemigos uses.
			Boo.Lang.Runtime.RuntimeServices.SetProperty (t, "x", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty (t, "x"), (UnityEngine.Screen.width / 2)));
			Boo.Lang.Runtime.RuntimeServices.SetProperty (t, "y", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty (t, "y"), (UnityEngine.Screen.height / 2)));
			// A positive z means the target is in front of the camera. Otherwise the reticle is
			// moved just past the lower-left edge so it is not drawn over the view.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool (Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_GreaterThan", UnityScript.Lang.UnityRuntimeServices.GetProperty (t, "z"), (0)))) {
				object x;
				x = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty (t, "x"), (this.miraEnLocking.guiTexture.pixelInset.width / 2));
				Rect c5;
				c5 = this.miraEnLocking.guiTexture.pixelInset;
				c5.x = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (x);
				this.miraEnLocking.guiTexture.pixelInset = c5;
				object y;
				y = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty (t, "y"), (this.miraEnLocking.guiTexture.pixelInset.height / 2));
				Rect c6;
				c6 = this.miraEnLocking.guiTexture.pixelInset;
				c6.y = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (y);
				this.miraEnLocking.guiTexture.pixelInset = c6;
			} else {
				float value6 = ((float)((0 - UnityEngine.Screen.width) / 2) - this.miraEnLocking.guiTexture.pixelInset.width);
				Rect c7;
				c7 = this.miraEnLocking.guiTexture.pixelInset;
				c7.x = value6;
				this.miraEnLocking.guiTexture.pixelInset = c7;
				float value7 = ((float)((0 - UnityEngine.Screen.height) / 2) - this.miraEnLocking.guiTexture.pixelInset.height);
				Rect c8;
				c8 = this.miraEnLocking.guiTexture.pixelInset;
				c8.y = value7;
				this.miraEnLocking.guiTexture.pixelInset = c8;
			}
		} else {
			// With nothing to track, the reticle is centered on the offset origin.
			float value8 = ((float)(-this.miraEnLocking.guiTexture.pixelInset.width / 2));
			Rect c9;
			c9 = this.miraEnLocking.guiTexture.pixelInset;
			c9.x = value8;
			this.miraEnLocking.guiTexture.pixelInset = c9;
			float value9 = ((float)(-this.miraEnLocking.guiTexture.pixelInset.height / 2));
			Rect c10;
			c10 = this.miraEnLocking.guiTexture.pixelInset;
			c10.y = value9;
			this.miraEnLocking.guiTexture.pixelInset = c10;
		}
	}
	public virtual void localizarEnemigos ()
	{
		GameObject[] enemigos = GameObject.FindGameObjectsWithTag ("enemigo");
		bool seGuardaLockeado = false;
		// Reticle i tracks enemy i. Enemies beyond the reticle count are neither shown nor
		// considered for lock, and spare reticles are parked off screen.
		for (int i1 = 0; i1 < mirasEnEnemigos.Length; ++i1) {
			Vector3 coordenadas;
			if (i1 < enemigos.Length) {
				coordenadas = UnityEngine.Camera.main.WorldToScreenPoint (enemigos [i1].transform.position);
				coordenadas.x = coordenadas.x - UnityEngine.Screen.width / 2;
				coordenadas.y = coordenadas.y - UnityEngine.Screen.height / 2;
				// Only enemies in front of the camera can be marked or become lock candidates.
				if (!(UnityEngine.Camera.main.WorldToScreenPoint (enemigos [i1].transform.position).z <= 0)) {
					float f1 = (coordenadas.x - this.muestraMira.guiTexture.pixelInset.width / 2);
					Rect c1;
					c1 = mirasEnEnemigos [i1].guiTexture.pixelInset;
					c1.x = f1;
					mirasEnEnemigos [i1].guiTexture.pixelInset = c1;
					float f3 = (coordenadas.y - this.muestraMira.guiTexture.pixelInset.height / 2);
					Rect c2;
					c2 = mirasEnEnemigos [i1].guiTexture.pixelInset;
					c2.y = f3;
					mirasEnEnemigos [i1].guiTexture.pixelInset = c2;
					// With no candidate, the first visible enemy in tag order becomes one and its
					// timer starts at zero.
					if (locking == null) {
						seGuardaLockeado = true;
						locking = enemigos [i1];
						tiempoLockActual = 0;
						GameObject.Find ("display").guiText.text = string.Empty;
					} else {
						if ((locking == enemigos [i1])) {
							seGuardaLockeado = true;
							// The candidate accrues lock time only while it stays within
							// radioDeteccion pixels of screen center. Each accruing frame clears
							// any earlier confirmed lock, and leaving the radius drops the
							// candidate and resets the timer.
							if (!(Mathf.Sqrt (coordenadas.x * coordenadas.x + coordenadas.y * coordenadas.y) > radioDeteccion)) {
								tiempoLockActual += Time.deltaTime;
								GameObject.Find ("display").guiText.text = "Locking...";
								locked = null;
							} else {
								locking = null;
								tiempoLockActual = 0;
								if (locked == null) {
									GameObject.Find ("display").guiText.text = string.Empty;
								}
							}
						}
					}
					if (locked != null) {
						GameObject.Find ("display").guiText.text = "Locked";
					}
					// Once the accrued time reaches tiempoLock, the candidate becomes the
					// confirmed target.
					if (!(tiempoLockActual < tiempoLock)) {
						locked = locking;
						GameObject.Find ("display").guiText.text = "Locked";
					}
				} else {
					float f5 = ((float)((0 - UnityEngine.Screen.width) / 2) - this.muestraMira.guiTexture.pixelInset.width);
					Rect c3;
					c3 = mirasEnEnemigos [i1].guiTexture.pixelInset;
					c3.x = f5;
					mirasEnEnemigos [i1].guiTexture.pixelInset = c3;
					float f7 = ((float)((0 - UnityEngine.Screen.height) / 2) - this.muestraMira.guiTexture.pixelInset.height);
					Rect c4;
					c4 = mirasEnEnemigos [i1].guiTexture.pixelInset;
					c4.y = f7;
					mirasEnEnemigos [i1].guiTexture.pixelInset = c4;
				}
			} else {
				float f9 = ((float)((0 - UnityEngine.Screen.width) / 2) - this.muestraMira.guiTexture.pixelInset.width);
				Rect c5;
				c5 = mirasEnEnemigos [i1].guiTexture.pixelInset;
				c5.x = f9;
				mirasEnEnemigos [i1].guiTexture.pixelInset = c5;
				float f11 = ((float)((0 - UnityEngine.Screen.height) / 2) - this.muestraMira.guiTexture.pixelInset.height);
				Rect c6;
				c6 = mirasEnEnemigos [i1].guiTexture.pixelInset;
				c6.y = f11;
				mirasEnEnemigos [i1].guiTexture.pixelInset = c6;
			}
		}
		// If the candidate was not among the visible enemies this frame, for example because it
		// was destroyed or is behind the camera, it is dropped; its accrued timer is left
		// unchanged.
		if (!seGuardaLockeado) {
			locking = null;
		}
	}
}
