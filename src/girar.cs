/*
 * Spins the object about its y axis at rate degrees per second, independent of frame rate.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class girar : MonoBehaviour
{
	public float rate;

	public girar()
	{
		rate = 0.1f;
	}

	public virtual void Update()
	{
		this.transform.Rotate(0, rate*Time.deltaTime, 0);
	}

	public virtual void Main()
	{
	}
}
