/*
 * Changes to the scene named by escena, either when the tiempo countdown runs out or when the
 * player clicks a button. Without a textura it offers three buttons that first set the quality
 * level; with one it shows a single image button. When buscarCentral is set, Awake raises the
 * escenaActual counter of the "central" component on _Central by one through late binding.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class pasarEscena : MonoBehaviour
{
	public float tiempo;

	public string escena;

	public bool verBotones;

	public bool buscarCentral;

	public string mensaje;

	public Texture textura;

	public Transform loading;

	private object componente;

	public pasarEscena()
	{
		tiempo = 3f;
		verBotones = true;
		mensaje = "PLAY";
	}

	public virtual void Awake()
	{
		if (buscarCentral)
		{
			componente = GameObject.Find("_Central").GetComponent("central");
			if (!RuntimeServices.EqualityOperator(componente, null))
			{
				RuntimeServices.SetProperty(componente, "escenaActual", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(componente, "escenaActual"), 1));
			}
		}
	}

	public virtual void OnGUI()
	{
		if (!verBotones)
		{
			return;
		}
		if (textura == null)
		{
			Rect screenRect = new Rect(423f, 353f, 157f, 20f);
			if (GUI.Button(screenRect, mensaje + " in fastest quality     "))
			{
				QualitySettings.currentLevel = QualityLevel.Fastest;
				Application.LoadLevel(escena);
			}
			screenRect = new Rect(423f, 378f, 157f, 20f);
			if (GUI.Button(screenRect, mensaje + " in good quality     "))
			{
				QualitySettings.currentLevel = QualityLevel.Good;
				Application.LoadLevel(escena);
			}
			screenRect = new Rect(423f, 403f, 157f, 20f);
			if (GUI.Button(screenRect, mensaje + " in fantastic quality"))
			{
				QualitySettings.currentLevel = QualityLevel.Fantastic;
				Application.LoadLevel(escena);
			}
		}
		else
		{
			Rect screenRect = new Rect(345f, 360f, 243f, 58f);
			if (GUI.Button(screenRect, textura))
			{
				Application.LoadLevel(escena);
			}
		}
	}

	public virtual void Update()
	{
		// A tiempo of exactly -1 turns the automatic change off; otherwise, with the default 3,
		// the scene loads about three seconds after start.
		if (tiempo != -1f)
		{
			tiempo -= Time.deltaTime;
			if (!(tiempo > 0f))
			{
				Application.LoadLevel(escena);
			}
		}
	}

	public virtual void Main()
	{
	}
}
