using Boo.Lang.Runtime;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class revisionObjetoPrincipal : MonoBehaviour
{
	public Transform objetoARevisar;

	public revisionObjetoPrincipal()
	{
	}

	public virtual void Update()
	{
		// Once the watched object is gone, a unit with comportamientoEnergia has its energy set to
		// -1 so that component handles its end; anything else is destroyed outright.
		if ((Object)objetoARevisar == (Object)null)
		{
			if (!RuntimeServices.EqualityOperator(((Component)this).gameObject.GetComponent("comportamientoEnergia"), null))
			{
				RuntimeServices.SetProperty(((Component)this).gameObject.GetComponent("comportamientoEnergia"), "energia", -1);
			}
			else
			{
				Destroy((Object)((Component)this).gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
