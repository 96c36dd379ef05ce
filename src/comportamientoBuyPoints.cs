/*
 * Draws a small purchase form beside the descBuyPoints text: a field for a number of points, the
 * matching cost at one gold per four points, and a Buy button. The button asks for confirmation
 * before passing both numbers to the obtenerVariables component. The form removes itself in Awake
 * when no object named .SymeliaGold exists.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class comportamientoBuyPoints : MonoBehaviour
{
	public GUIText descBuyPoints;

	private float comprarPuntos;

	private string comprarPuntosS;

	private bool buy;

	public comportamientoBuyPoints()
	{
		comprarPuntosS = "100";
	}

	public virtual void Awake()
	{
		if (GameObject.Find(".SymeliaGold") == null)
		{
			UnityEngine.Object.Destroy(descBuyPoints);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void OnGUI()
	{
		// Positions follow the text's pixelOffset, and y works out to Screen.height minus the
		// offset's y, so a height of 480 with offset y 180 gives 300. Input is capped at 6
		// characters.
		comprarPuntosS = GUI.TextField(new Rect((40 + (descBuyPoints.guiText.pixelOffset.x - 37.8f)), (checked(Screen.height - 180) - (descBuyPoints.guiText.pixelOffset.y - 180)), 40, 20), comprarPuntosS, 6);
		if (comprarPuntosS == string.Empty)
		{
			comprarPuntos = 0;
		}
		else
		{
			comprarPuntos = UnityBuiltins.parseInt(comprarPuntosS);
		}
		// Negative entries count as zero.
		if (!(comprarPuntos >= 0))
		{
			comprarPuntos = 0;
		}
		// The cost rounds up, so 100 points cost 25 and 101 cost 26.
		descBuyPoints.guiText.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("                points\n               =\n", (object)Mathf.CeilToInt(comprarPuntos / 4)), " Symelia Gold"));
		if (!buy)
		{
			// The buttons sit 70 pixels below the field.
			if (GUI.Button(new Rect((48 + (descBuyPoints.guiText.pixelOffset.x - 37.8f)), (checked(Screen.height - 110) - (descBuyPoints.guiText.pixelOffset.y - 180)), 80, 20), "Buy Now!"))
			{
				buy = true;
			}
		}
		else
		{
			// buy keeps the confirm step alive across frames, and both Yes and No clear it.
			descBuyPoints.guiText.text = (RuntimeServices.op_Addition(descBuyPoints.guiText.text, "\nConfirm?"));
			if (GUI.Button(new Rect((52 + (descBuyPoints.guiText.pixelOffset.x - 37.8f)), (checked(Screen.height - 110) - (descBuyPoints.guiText.pixelOffset.y - 180)), 33, 20), "Yes"))
			{
				UnityRuntimeServices.Invoke(GameObject.Find(".ObtenerVariables").GetComponent("obtenerVariables"), "comprarPuntos", new object[]{comprarPuntos, Mathf.CeilToInt(comprarPuntos / 4)}, typeof(MonoBehaviour));
				buy = false;
			}
			if (GUI.Button(new Rect((93 + (descBuyPoints.guiText.pixelOffset.x - 37.8f)), (checked(Screen.height - 110) - (descBuyPoints.guiText.pixelOffset.y - 180)), 33, 20), "No"))
			{
				buy = false;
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
