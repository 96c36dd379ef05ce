/*
 * Positions one medal GUITexture so it is centred horizontally on its transform and sits at half
 * screen height. On Jump or Fire1 it shows the texture of achievement 6 or 7, but only if that
 * achievement's state is neither 1 nor 2, and slides the medal down by its own height. Achievement
 * data comes from the obtenerVariables component on the ".ObtenerVariables" object, read by name
 * as the parallel arrays idLogros, estadoLogros and texturaLogros, which share one index. Awake
 * has to run before mostrarLogro or Update, because both use variables and altoMedalla.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class mostrarLogroEscena : MonoBehaviour
{
	public Transform logroMedalla;
	private object variables;
	private int anchoMedalla;
	private int altoMedalla;
	private bool visualizarLogro;
	
	public virtual void Awake()
	{
		variables = GameObject.Find(".ObtenerVariables").GetComponent("obtenerVariables");
		object numLogros = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(variables, "estadoLogros"), "length");
		anchoMedalla = (int)logroMedalla.guiTexture.pixelInset.width;
		altoMedalla = (int)logroMedalla.guiTexture.pixelInset.height;
		// Negative half the width centres the texture on its transform; a width of 100 gives x =
		// -50.
		int posX = (0 - anchoMedalla) / 2;
		Rect insetX = logroMedalla.guiTexture.pixelInset;
		int posY;
		Rect insetY;
		insetX.x = posX;
		logroMedalla.guiTexture.pixelInset = insetX;
		posY = Screen.height / 2;
		insetY = logroMedalla.guiTexture.pixelInset;
		insetY.y = posY;
		logroMedalla.guiTexture.pixelInset = insetY;
	}
	
	public virtual void mostrarLogro(int idLogro)
	{
		for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(variables, "idLogros"), "length"))); i++)
		{
			// Only entries whose state is neither 1 nor 2 change: each match takes its texture and
			// is marked 1, so a second call for the same id does nothing, and with duplicate ids
			// the last match's texture stays.
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "idLogros", new object[]{i}), idLogro) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "estadoLogros", new object[]{i}), 2) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "estadoLogros", new object[]{i}), 1))
			{
				logroMedalla.guiTexture.texture = (Texture) RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(variables, "texturaLogros", new object[]{i}), "mainTexture"), typeof(Texture));
				RuntimeServices.SetSlice(variables, "estadoLogros", new object[]{i, 1});
			}
		}
	}
	
	public virtual void Update()
	{
		if (Input.GetButtonDown("Jump"))
		{
			int inicioSalto = Screen.height / 2;
			Rect insetSalto = logroMedalla.guiTexture.pixelInset;
			// Restarts the slide from half screen height; the slide below runs even when
			// mostrarLogro changed nothing, showing whatever texture is already set.
			insetSalto.y = inicioSalto;
			logroMedalla.guiTexture.pixelInset = insetSalto;
			mostrarLogro(6);
			visualizarLogro = true;
		}
		if (Input.GetButtonDown("Fire1"))
		{
			int inicioDisparo = Screen.height / 2;
			Rect insetDisparo = logroMedalla.guiTexture.pixelInset;
			insetDisparo.y = inicioDisparo;
			logroMedalla.guiTexture.pixelInset = insetDisparo;
			mostrarLogro(7);
			visualizarLogro = true;
		}
		if (visualizarLogro)
		{
			// The Lerp factor grows with time since startup, not since the press, so each frame's
			// step gets larger as the game runs; from 200 seconds on the factor is 1 and the medal
			// reaches the target in one frame.
			float posActual = Mathf.Lerp(logroMedalla.guiTexture.pixelInset.y, Screen.height / 2 - altoMedalla, 0.005f * Time.time);
			Rect insetActual = logroMedalla.guiTexture.pixelInset;
			insetActual.y = posActual;
			logroMedalla.guiTexture.pixelInset = insetActual;
			// Ends once y is within 0.01 of the target; with a 600-pixel screen and a 100-pixel
			// medal it stops near 200 and snaps back to 300.
			if (!(logroMedalla.guiTexture.pixelInset.y > Screen.height / 2 - altoMedalla + 0.01f))
			{
				visualizarLogro = false;
				int posFinal = Screen.height / 2;
				Rect insetFinal = logroMedalla.guiTexture.pixelInset;
				insetFinal.y = posFinal;
				logroMedalla.guiTexture.pixelInset = insetFinal;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
