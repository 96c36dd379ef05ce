/*
 * Once objetoARevisar is gone, each frame sets energia to -1 on a comportamientoEnergia component
 * if one exists, else destroys this object.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class revisionObjetoPrincipal : MonoBehaviour
{
	public Transform objetoARevisar;

	public revisionObjetoPrincipal()
	{
	}

	public virtual void Update()
	{
		if (objetoARevisar == null)
		{
			if (!RuntimeServices.EqualityOperator(gameObject.GetComponent("comportamientoEnergia"), null))
			{
				RuntimeServices.SetProperty(gameObject.GetComponent("comportamientoEnergia"), "energia", -1);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
