/*
 * Draws an in-game pause menu opened by a Menu button. Its main page offers instructions, quality,
 * a sound toggle, restart, map and exit, and submenuIndice switches to the quality or instructions
 * pages. sonidoActivo is changed only by the juegoSonido handler that Start subscribes, so the
 * toggle sends the opposite of the last state received.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class comportamientoMenu2 : MonoBehaviour
{
	public bool visible;

	public Texture menuFondo;

	private int submenuIndice;

	private bool sonidoActivo;

	public comportamientoMenu2()
	{
		sonidoActivo = true;
	}

	public virtual void Start()
	{
		Messenger.instance.Listen("juegoSonido", this);
	}

	public virtual void _JuegoSonido(MessageJuegoSonido msg)
	{
		sonidoActivo = msg.activo;
	}

	public virtual void OnGUI()
	{
		if (!visible)
		{
			if (GUI.Button(new Rect(10, 10, 170, 20), "Menu"))
			{
				visible = true;
				new MessageJuegoPausa(true);
			}
		}
		mostrarMenu(visible);
	}

	public virtual void mostrarMenu(bool mostrar)
	{
		if (visible)
		{
			// menuFondo has no null check here, so it must be assigned before the menu opens.
			GUI.Box(new Rect(10, 10, menuFondo.width, menuFondo.height), menuFondo, GUIStyle.none);
			switch (submenuIndice)
			{
				case 0:
					GUI.Label(new Rect(160, 60, 170, 30), "Game Paused");
					if (GUI.Button(new Rect(120, 100, 170, 30), "Instructions"))
					{
						submenuIndice = 3;
					}
					if (GUI.Button(new Rect(120, 140, 170, 30), "Quality"))
					{
						submenuIndice = 2;
					}
					if (GUI.Button(new Rect(120, 180, 170, 30), "Music and Sound On/off"))
					{
						// sonidoActivo itself is changed only by _JuegoSonido.
						new MessageJuegoSonido(!sonidoActivo);
					}
					if (GUI.Button(new Rect(120, 220, 170, 30), "Restart level"))
					{
						// Restart reloads the current scene by its name.
						Application.LoadLevel(Application.loadedLevelName);
					}
					if (GUI.Button(new Rect(120, 260, 170, 30), "Back to the map"))
					{
						Application.LoadLevel("mapa");
					}
					if (GUI.Button(new Rect(120, 300, 170, 30), "Back to the game"))
					{
						visible = false;
						new MessageJuegoPausa(false);
					}
					if (GUI.Button(new Rect(120, 340, 170, 30), "Exit game"))
					{
						Application.LoadLevel("Titulo");
					}
					break;
				case 1:
					visible = false;
					new MessageJuegoPausa(false);
					break;
				case 2:
					GUI.Label(new Rect(160, 110, 170, 30), "Quality");
					if (GUI.Button(new Rect(120, 150, 170, 30), "Fastest"))
					{
						// Each quality choice also closes the menu, creates a false pause message
						// and resets to page 0, so reopening the menu shows the main list.
						QualitySettings.currentLevel = QualityLevel.Fastest;
						visible = false;
						new MessageJuegoPausa(false);
						submenuIndice = 0;
					}
					if (GUI.Button(new Rect(120, 190, 170, 30), "Normal"))
					{
						QualitySettings.currentLevel = QualityLevel.Good;
						visible = false;
						new MessageJuegoPausa(false);
						submenuIndice = 0;
					}
					if (GUI.Button(new Rect(120, 230, 170, 30), "Fantastic"))
					{
						QualitySettings.currentLevel = QualityLevel.Fantastic;
						visible = false;
						new MessageJuegoPausa(false);
						submenuIndice = 0;
					}
					break;
				case 3:
					GUI.Label(new Rect(120, 100, 190, 175), "Destroy all green and red dots in your radar. When 'Locking' appears and become 'Locked', missiles will follow the target.\n\n- W, S, A, D to move.\n- G machinegun.\n- H missile.\n- J turbo.");
					// Like a quality choice, Back returns straight to play.
					if (GUI.Button(new Rect(120, 300, 170, 30), "Back"))
					{
						visible = false;
						new MessageJuegoPausa(false);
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
