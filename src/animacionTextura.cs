/*
 * Scrolls the main texture of this object's material sideways, setting its offset each frame to
 * elapsed game time times scrollSpeed.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class animacionTextura : MonoBehaviour
{
	public float scrollSpeed;

	public animacionTextura()
	{
		scrollSpeed = 0.5f;
	}

	public virtual void Update()
	{
		float offset = Time.time * scrollSpeed;
		this.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}

	public virtual void Main()
	{
	}
}
