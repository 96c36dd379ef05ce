/*
 * Lays out one copy of a medal prefab per achievement in a grid, giving obtained ones their own
 * texture and the rest a shared texture, and shows Continue and Retry buttons that choose the next
 * scene from the PlayerPrefs key "nivel". Achievement data is read by name from the
 * obtenerVariables component on ".ObtenerVariables" as the parallel arrays idLogros, estadoLogros
 * and texturaLogros; states 1 and 2 count as obtained. ejecutarLogro asks that component to send
 * an achievement through enviarLogro unless an entry with that id already has a nonzero state. It
 * is used for achievement 16 after the count, and for 14 and 15 on Retry.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class mostrarLogros : MonoBehaviour
{
	public Transform logroMedalla;
	private object variables;
	public float numLogrosPorLinea;
	public int dimension;
	public int alturaInicio;
	
	/// <summary>
	/// Defaults that the inspector can override: a medal size of 100 pixels and a grid top at y
	/// 500.
	/// </summary>
	public mostrarLogros()
	{
		dimension = 100;
		alturaInicio = 500;
	}
	
	public virtual void Awake()
	{
		variables = GameObject.Find(".ObtenerVariables").GetComponent("obtenerVariables");
		object numLogros = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(variables, "estadoLogros"), "length");
		int logrosObtenidos = 0;
		int i = 0;
		for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, numLogros)); i++)
		{
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "estadoLogros", new object[]{i}), 1) || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "estadoLogros", new object[]{i}), 2))
			{
				logrosObtenidos++;
			}
		}
		// Only an exact count of 19 obtained entries triggers this.
		if (logrosObtenidos == 19)
		{
			// ejecutarLogro runs before the state is set to 2, because a nonzero state would make
			// it skip enviarLogro.
			ejecutarLogro(16);
			i = 0;
			for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(variables, "estadoLogros"), "length"))); i++)
			{
				if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "idLogros", new object[]{i}), 16))
				{
					RuntimeServices.SetSlice(variables, "estadoLogros", new object[]{i, 2});
				}
			}
		}
		int fila = 0;
		int columna = 0;
		i = 0;
		for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, numLogros)); i++)
		{
			// numLogrosPorLinea is a float, so this is a float remainder; a new row starts at
			// every multiple, which makes fila already 1 for the first medal.
			if (i % numLogrosPorLinea == 0)
			{
				fila++;
				columna = 0;
			}
			object medalla = UnityEngine.Object.Instantiate(logroMedalla, new Vector3(0, 0, 0), Quaternion.identity);
			// Centres each row around x 300 with a spacing of 1.4 sizes. With 4 per line and size
			// 100, column 0 gets 300 + (0 - 1.5) * 140 - 50 = 40 and column 3 gets 460; dimension
			// / 2 is integer division.
			float posX = 300 + (columna - (numLogrosPorLinea - 1) / 2) * dimension * 1.4f - (dimension / 2);
			object guiX = UnityRuntimeServices.GetProperty(medalla, "guiTexture");
			// pixelInset is a Rect value, so the edited copy has to be written back through
			// guiTexture and the medal object, as each of these blocks does.
			object insetX = UnityRuntimeServices.GetProperty(guiX, "pixelInset");
			RuntimeServices.SetProperty(insetX, "x", posX);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(guiX, "pixelInset", insetX), new UnityRuntimeServices.MemberValueTypeChange(medalla, "guiTexture", guiX)});
			// Rows step down by 1.2 sizes from alturaInicio; with the defaults, row 1 sits at 500
			// - 120 - 50 = 330 and row 2 at 210.
			float posY = -(fila * dimension * 1.2f) - (dimension / 2) + alturaInicio;
			object guiY = UnityRuntimeServices.GetProperty(medalla, "guiTexture");
			object insetY = UnityRuntimeServices.GetProperty(guiY, "pixelInset");
			RuntimeServices.SetProperty(insetY, "y", posY);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(guiY, "pixelInset", insetY), new UnityRuntimeServices.MemberValueTypeChange(medalla, "guiTexture", guiY)});
			int ancho = dimension;
			object guiAncho = UnityRuntimeServices.GetProperty(medalla, "guiTexture");
			object insetAncho = UnityRuntimeServices.GetProperty(guiAncho, "pixelInset");
			RuntimeServices.SetProperty(insetAncho, "width", ancho);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(guiAncho, "pixelInset", insetAncho), new UnityRuntimeServices.MemberValueTypeChange(medalla, "guiTexture", guiAncho)});
			int alto = dimension;
			object guiAlto = UnityRuntimeServices.GetProperty(medalla, "guiTexture");
			object insetAlto = UnityRuntimeServices.GetProperty(guiAlto, "pixelInset");
			RuntimeServices.SetProperty(insetAlto, "height", alto);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(guiAlto, "pixelInset", insetAlto), new UnityRuntimeServices.MemberValueTypeChange(medalla, "guiTexture", guiAlto)});
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "estadoLogros", new object[]{i}), 1) || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "estadoLogros", new object[]{i}), 2))
			{
				object texturaLogro = UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(variables, "texturaLogros", new object[]{i}), "mainTexture");
				object guiLogro = UnityRuntimeServices.GetProperty(medalla, "guiTexture");
				RuntimeServices.SetProperty(guiLogro, "texture", texturaLogro);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(medalla, "guiTexture", guiLogro)});
			}
			else
			{
				// Entries in any other state show the shared texturaDescubierta texture.
				object texturaOculta = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(variables, "texturaDescubierta"), "mainTexture");
				object guiOculta = UnityRuntimeServices.GetProperty(medalla, "guiTexture");
				RuntimeServices.SetProperty(guiOculta, "texture", texturaOculta);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(medalla, "guiTexture", guiOculta)});
			}
			columna++;
		}
	}
	
	public virtual void ejecutarLogro(int id)
	{
		bool yaObtenido = false;
		for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(variables, "estadoLogros"), "length"))); i++)
		{
			// Any entry with this id and a nonzero state blocks sending; an id missing from
			// idLogros is still sent.
			if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "idLogros", new object[]{i}), id) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(variables, "estadoLogros", new object[]{i}), 0))
			{
				yaObtenido = true;
			}
		}
		if (!yaObtenido)
		{
			UnityRuntimeServices.Invoke(variables, "enviarLogro", new object[]{id}, typeof(MonoBehaviour));
		}
	}
	
	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(471, 392, 117, 20), "Continue"))
		{
			// Level 6 leads to the FinJuego scene; any other value loads the scene named Escena
			// followed by the number, such as Escena3.
			if (PlayerPrefs.GetInt("nivel") == 6)
			{
				Application.LoadLevel("FinJuego");
			}
			else
			{
				Application.LoadLevel("Escena" + PlayerPrefs.GetInt("nivel"));
			}
		}
		if (GUI.Button(new Rect(12, 392, 117, 20), "Retry"))
		{
			// Each Retry raises reintentar, which nothing here resets, so achievement 15 is
			// requested on the third retry and on every later one, subject to the check in
			// ejecutarLogro.
			ejecutarLogro(14);
			PlayerPrefs.SetInt("reintentar", PlayerPrefs.GetInt("reintentar") + 1);
			if (PlayerPrefs.GetInt("reintentar") >= 3)
			{
				ejecutarLogro(15);
			}
			// nivel is lowered by one and that scene is loaded; with nivel 4 it becomes 3 and
			// Escena3 loads.
			PlayerPrefs.SetInt("nivel", PlayerPrefs.GetInt("nivel") - 1);
			Application.LoadLevel("Escena" + PlayerPrefs.GetInt("nivel"));
			MonoBehaviour.print(PlayerPrefs.GetInt("reintentar"));
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
