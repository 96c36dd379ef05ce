/*
 * Shows the level summary: the time stored for the current level, the time bonus, the level points
 * and their sum, all read from PlayerPrefs. Continue... saves the bonus into points, marks this
 * level and the next one, has obtenerVariables store the game state, then loads a story scene or
 * plane selection.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class resumen : MonoBehaviour
{
	public GUIText textoTiempo;

	public GUIText textoTiempoPoints;

	public GUIText textoEscenaPoints;

	public GUIText textoTotalPoints;

	private int nivelActual;

	public int ultimoNivel;

	private float espera;

	private int puntosTiempo;

	public resumen()
	{
		espera = 5f;
	}

	public virtual void Awake()
	{
		nivelActual = PlayerPrefs.GetInt("escenaActual");
		print(nivelActual + " awake");
		// The bonus scales with the level and falls as the stored time rises from 60 to 600
		// seconds; for level 2 at 330 s: 300×270/540 = 150, then 2×10×170/80 = 42 after integer
		// division.
		puntosTiempo = nivelActual * 10 * (20 + Mathf.Clamp(300 * (600 - PlayerPrefs.GetInt("tiempoEscena" + nivelActual)) / 540, 0, 300)) / 80;
	}

	public virtual string convertirTiempo(int segundos)
	{
		// Formats as two-digit minutes and seconds, e.g. 125 becomes "02:05"; minutes above 99
		// keep all their digits.
		int minutos = segundos / 60;
		segundos %= 60;
		string textoSegundos;
		if (segundos < 10)
		{
			textoSegundos = "0" + segundos;
		}
		else
		{
			textoSegundos = string.Empty + segundos;
		}
		string textoMinutos;
		if (minutos < 10)
		{
			textoMinutos = "0" + minutos;
		}
		else
		{
			textoMinutos = string.Empty + minutos;
		}
		return textoMinutos + ":" + textoSegundos;
	}

	public virtual void OnGUI()
	{
		textoTiempo.text = convertirTiempo(PlayerPrefs.GetInt("tiempoEscena" + nivelActual));
		textoTiempoPoints.text = string.Empty + puntosTiempo;
		textoEscenaPoints.text = string.Empty + PlayerPrefs.GetInt("points");
		textoTotalPoints.text = string.Empty + (PlayerPrefs.GetInt("points") + puntosTiempo);
		if (GUI.Button(new Rect(Screen.width - 170, Screen.height - 40, 160f, 20f), "Continue..."))
		{
			PlayerPrefs.SetInt("estadoEscena" + nivelActual, 2);
			PlayerPrefs.SetInt("nivel", nivelActual + 1);
			// Points are updated before the external submit, so the submitted score includes the
			// time bonus.
			PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + puntosTiempo);
			UnityRuntimeServices.Invoke(GameObject.Find(".ObtenerVariables").GetComponent("obtenerVariables"), "almacenarParametrosJuego", new object[0], typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(GameObject.Find(".ObtenerVariables").GetComponent("obtenerVariables"), "actualizarPuntos", new object[0], typeof(MonoBehaviour));
			// Levels 6, 12 and 14 go to a story scene instead of plane selection.
			if (nivelActual == 6)
			{
				Application.LoadLevel("historia1");
			}
			else if (nivelActual == 12)
			{
				Application.LoadLevel("historia2");
			}
			else if (nivelActual == 14)
			{
				Application.LoadLevel("historia3");
			}
			else
			{
				Application.LoadLevel("seleccionAvion");
			}
			// The score is sent to the page's kongregate.stats.submit only when
			// activarSymeliaSystem is false.
			if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(GameObject.Find(".ObtenerVariables").GetComponent("obtenerVariables"), "activarSymeliaSystem")))
			{
				Application.ExternalCall("kongregate.stats.submit", "Score", PlayerPrefs.GetInt("points"));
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
