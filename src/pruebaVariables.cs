/*
 * Loads the scene Escena1 on the frame the Jump button is first pressed.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class pruebaVariables : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.GetButtonDown("Jump"))
		{
			Application.LoadLevel("Escena1");
		}
	}

	public virtual void Main()
	{
	}
}
