/*
 * Draws the menu in one of two modes chosen by titulo: a title-screen list of scene and settings
 * buttons, or an in-game list opened by a Menu button. submenuIndice picks the page, with 0 as the
 * main list, 2 for quality and 3 for instructions. Start subscribes to the nivelPasado, juegoPausa
 * and juegoSonido messages, and the underscore handlers set pasado, pausa and sonido. Awake seeds
 * sonido from PlayerPrefs.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class comportamientoMenu : MonoBehaviour
{
	/// <summary>
	/// While this is true the menu is drawn and the Menu button is hidden.
	/// </summary>
	public bool visible;

	public Texture menuFondo;

	private int submenuIndice;

	private bool sonidoActivo;

	public string mensaje;

	public bool titulo;

	public bool pausa;

	public bool sonido;

	/// <summary>
	/// Only _NivelPasado sets this, and nothing here clears it; after that, OnGUI draws nothing.
	/// </summary>
	public bool pasado;

	public AudioClip sonidoSeleccion;

	private GameObject agua;

	public comportamientoMenu()
	{
		sonidoActivo = true;
		mensaje = "Game paused";
		sonido = true;
	}

	public virtual void Start()
	{
		Messenger.instance.Listen("nivelPasado", this);
		Messenger.instance.Listen("juegoPausa", this);
		Messenger.instance.Listen("juegoSonido", this);
	}

	public virtual void _NivelPasado(MessageNivelPasado msg)
	{
		pasado = true;
	}

	public virtual void _JuegoSonido(MessageJuegoSonido msg)
	{
		sonido = msg.activo;
	}

	public virtual void _JuegoPausa(MessageJuegoPausa msg)
	{
		pausa = msg.pausa;
	}

	public virtual void Awake()
	{
		// A missing key counts as 1, so sound is on by default, and the object's AudioSource is
		// enabled to match.
		if (PlayerPrefs.GetInt("sonidoActivo", 1) == 1)
		{
			sonido = true;
		}
		else
		{
			sonido = false;
		}
		if (sonido)
		{
			RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", true);
		}
		else
		{
			RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", false);
		}
	}

	public virtual void OnGUI()
	{
		if (!pasado)
		{
			// Opening the menu also creates a pause message with true.
			if (!visible && GUI.Button(new Rect(5, 5, 170, 20), "Menu"))
			{
				visible = true;
				new MessageJuegoPausa(true);
			}
			mostrarMenu(visible);
		}
	}

	public virtual void ejecutarSonido()
	{
		// Both sounds are skipped while sound is off, and the clip plays at this object's position
		// only if one is assigned.
		if (sonido)
		{
			UnityRuntimeServices.Invoke(this.gameObject.GetComponent(typeof(AudioSource)), "Play", new object[0], typeof(MonoBehaviour));
		}
		if (sonido && sonidoSeleccion != null)
		{
			AudioSource.PlayClipAtPoint(sonidoSeleccion, this.transform.position);
		}
	}

	public virtual void mostrarMenu(bool mostrar)
	{
		if (visible)
		{
			if (menuFondo != null)
			{
				// The background is drawn at its own pixel size, and only when assigned.
				GUI.Box(new Rect(10, 180, menuFondo.width, menuFondo.height), menuFondo, GUIStyle.none);
			}
			switch (submenuIndice)
			{
				case 0:
					if (titulo)
					{
						if (GUI.Button(new Rect(30, 220, 170, 30), "Play"))
						{
							ejecutarSonido();
							Application.LoadLevel("historia");
						}
						if (GUI.Button(new Rect(30, 255, 170, 20), "Quality"))
						{
							submenuIndice = 2;
						}
						if (GUI.Button(new Rect(30, 280, 170, 20), "Instructions"))
						{
							ejecutarSonido();
							submenuIndice = 3;
						}
						if (sonido)
						{
							if (GUI.Button(new Rect(30, 305, 170, 20), "Deactivate Sound"))
							{
								// The message is created and then sonido is read again in the same
								// click. Which enable-and-save branch runs therefore depends on
								// whether _JuegoSonido has already changed sonido by then.
								new MessageJuegoSonido(!sonido);
								if (sonido)
								{
									RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", true);
									PlayerPrefs.SetInt("sonidoActivo", 1);
									ejecutarSonido();
								}
								else
								{
									PlayerPrefs.SetInt("sonidoActivo", 0);
									RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", false);
								}
							}
						}
						else
						{
							if (GUI.Button(new Rect(30, 305, 170, 20), "Activate Sound"))
							{
								new MessageJuegoSonido(!sonido);
								if (sonido)
								{
									RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", true);
									PlayerPrefs.SetInt("sonidoActivo", 1);
									ejecutarSonido();
								}
								else
								{
									PlayerPrefs.SetInt("sonidoActivo", 0);
									RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", false);
								}
							}
						}
						if (GUI.Button(new Rect(30, 330, 170, 20), "Credits"))
						{
							ejecutarSonido();
							Application.LoadLevel("creditos");
						}
						if (GUI.Button(new Rect(30, 355, 170, 20), "More Games"))
						{
							Application.OpenURL("http://www.studio.example/index.php?lang=en");
						}
					}
					if (!titulo)
					{
						// Closing the menu from here creates a pause message with false.
						if (GUI.Button(new Rect(30, 220, 170, 20), "Back to the Game"))
						{
							visible = false;
							new MessageJuegoPausa(false);
						}
						if (GUI.Button(new Rect(30, 245, 170, 20), "Instructions"))
						{
							ejecutarSonido();
							submenuIndice = 3;
						}
						if (GUI.Button(new Rect(30, 270, 170, 20), "Quality"))
						{
							submenuIndice = 2;
						}
						if (sonido)
						{
							if (GUI.Button(new Rect(30, 295, 170, 20), "Deactivate Sound"))
							{
								new MessageJuegoSonido(!sonido);
								if (sonido)
								{
									RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", true);
									PlayerPrefs.SetInt("sonidoActivo", 1);
									ejecutarSonido();
								}
								else
								{
									PlayerPrefs.SetInt("sonidoActivo", 0);
									RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", false);
								}
							}
						}
						else
						{
							if (GUI.Button(new Rect(30, 295, 170, 20), "Activate Sound"))
							{
								new MessageJuegoSonido(!sonido);
								if (sonido)
								{
									RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", true);
									PlayerPrefs.SetInt("sonidoActivo", 1);
									ejecutarSonido();
								}
								else
								{
									PlayerPrefs.SetInt("sonidoActivo", 0);
									RuntimeServices.SetProperty(this.gameObject.GetComponent(typeof(AudioSource)), "enabled", false);
								}
							}
						}
						if (GUI.Button(new Rect(30, 320, 170, 20), "Go to Select Pilot"))
						{
							// A zero timeScale is reset to 1 before each scene change, because
							// timeScale carries over into the loaded scene.
							if (Time.timeScale == 0)
							{
								Time.timeScale = 1;
							}
							ejecutarSonido();
							Application.LoadLevel("seleccionPersonaje");
						}
						if (GUI.Button(new Rect(30, 345, 170, 20), "Go to Select Aircraft"))
						{
							if (Time.timeScale == 0)
							{
								Time.timeScale = 1;
							}
							ejecutarSonido();
							Application.LoadLevel("seleccionAvion");
						}
						if (GUI.Button(new Rect(30, 370, 170, 20), "Go to Select Scene"))
						{
							if (Time.timeScale == 0)
							{
								Time.timeScale = 1;
							}
							ejecutarSonido();
							Application.LoadLevel("mapa");
						}
					}
					break;
				case 1:
					ejecutarSonido();
					visible = false;
					new MessageJuegoPausa(false);
					break;
				case 2:
					// Each quality button applies a level and returns to page 0, and in game it
					// also closes the menu. When a Nighttime Water object exists, its Water
					// component is turned off for Fastest and on for the other two levels.
					GUI.Label(new Rect(30, 220, 170, 30), "Quality");
					if (GUI.Button(new Rect(30, 250, 170, 30), "Fastest"))
					{
						QualitySettings.currentLevel = QualityLevel.Fastest;
						if (!titulo)
						{
							visible = false;
							new MessageJuegoPausa(false);
						}
						agua = GameObject.Find("Nighttime Water");
						if (agua != null)
						{
							RuntimeServices.SetProperty(agua.GetComponent("Water"), "enabled", false);
						}
						submenuIndice = 0;
					}
					if (GUI.Button(new Rect(30, 290, 170, 30), "Normal"))
					{
						QualitySettings.currentLevel = QualityLevel.Good;
						if (!titulo)
						{
							visible = false;
							new MessageJuegoPausa(false);
						}
						agua = GameObject.Find("Nighttime Water");
						if (agua != null)
						{
							RuntimeServices.SetProperty(agua.GetComponent("Water"), "enabled", true);
						}
						submenuIndice = 0;
					}
					if (GUI.Button(new Rect(30, 330, 170, 30), "High"))
					{
						QualitySettings.currentLevel = QualityLevel.Fantastic;
						if (!titulo)
						{
							visible = false;
							new MessageJuegoPausa(false);
						}
						agua = GameObject.Find("Nighttime Water");
						if (agua != null)
						{
							RuntimeServices.SetProperty(agua.GetComponent("Water"), "enabled", true);
						}
						submenuIndice = 0;
					}
					break;
				case 3:
					GUI.Label(new Rect(20, 215, 190, 175), "Destroy all green and red dots in your radar. When 'Locking' appears and become 'Locked', missiles will follow the target.\n\n- W, S, A, D to move.\n- G machinegun.\n- H missile.\n- J turbo.");
					if (GUI.Button(new Rect(30, 370, 170, 20), "Back"))
					{
						ejecutarSonido();
						// In game, Back closes the menu; on the title screen it only returns to
						// the main list.
						if (!titulo)
						{
							visible = false;
							new MessageJuegoPausa(false);
						}
						submenuIndice = 0;
					}
					break;
				default:
					break;
			}
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
