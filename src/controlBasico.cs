/*
 * Moves the object along its own forward direction each frame while the vertical input axis is
 * held.
 */
using System;
using UnityEngine;

[Serializable]
#pragma warning disable 0168
#pragma warning disable 0219
public class controlBasico : MonoBehaviour{

	public controlBasico() {
	}

	/**
	* Gestion simple de movimiento ( adelante y atras).
	*/
	public virtual void Update (  ) 
	{
		float h = Input.GetAxisRaw("Horizontal");
		float v = Input.GetAxisRaw("Vertical");
		
		if(v!=0){
			// Multiplying by deltaTime makes the speed frame-rate independent, so an axis value of
			// 1 moves 1000 units per second and -1 moves backward.
			transform.position = transform.position + transform.forward * v * 1000 * Time.deltaTime;
		}
	}

	public virtual void Main (  ) {}
}
