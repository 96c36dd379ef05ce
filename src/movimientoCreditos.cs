using System;
using UnityEngine;

[Serializable]
public class movimientoCreditos : MonoBehaviour
{
	public float velocidad;

	public float limite;

	public movimientoCreditos()
	{
		velocidad = 100f;
		limite = 1000f;
	}

	public virtual void OnGUI()
	{
		// The credits text rises by velocidad pixels per second; OnGUI runs for several events a
		// frame, so it moves on the repaint alone.
		Vector2 pixelOffset = gameObject.guiText.pixelOffset;
		pixelOffset.y += Event.current.type == EventType.Repaint ? velocidad * Time.deltaTime : 0f;
		gameObject.guiText.pixelOffset = pixelOffset;
		// The way back to the title only appears once the text has climbed past limite pixels.
		if (!(gameObject.guiText.pixelOffset.y <= limite))
		{
			Rect screenRect = new Rect(Screen.width - 110, Screen.height - 40, 100f, 20f);
			if (GUI.Button(screenRect, "Back to Title"))
			{
				Application.LoadLevel("Titulo");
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
