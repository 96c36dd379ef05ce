using System;
using UnityEngine;

[Serializable]
public class prueba : MonoBehaviour
{
	public virtual void OnGUI()
	{
		Rect screenRect = new Rect(400f, 100f, 100f, 30f);
		// "alta" plays Escena1 at the highest quality, "baja" plays Escena1a at the lowest.
		if (GUI.Button(screenRect, "alta"))
		{
			QualitySettings.currentLevel = QualityLevel.Fantastic;
			Application.LoadLevel("Escena1");
		}
		screenRect = new Rect(400f, 200f, 100f, 30f);
		if (GUI.Button(screenRect, "baja"))
		{
			QualitySettings.currentLevel = QualityLevel.Fastest;
			Application.LoadLevel("Escena1a");
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
