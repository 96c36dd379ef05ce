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
		float num = ((Component)this).gameObject.guiText.pixelOffset.y + (Event.current.type == EventType.Repaint ? velocidad * Time.deltaTime : 0f);
		Vector2 pixelOffset = ((Component)this).gameObject.guiText.pixelOffset;
		float num2 = (pixelOffset.y = num);
		Vector2 vector2;
		((Component)this).gameObject.guiText.pixelOffset = vector2 = pixelOffset;
		// The way back to the title only appears once the text has climbed past limite pixels.
		if (!(((Component)this).gameObject.guiText.pixelOffset.y <= limite))
		{
			Rect screenRect = new Rect(checked((float)(Screen.width - 110)), checked((float)(Screen.height - 40)), 100f, 20f);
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
