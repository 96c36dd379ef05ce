using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class spawnerAviones : MonoBehaviour
{
	public GameObject[] aviones;

	public Transform[] waypointsDespegue;

	public Transform[] waypointsPatrulla;

	public float tiempoSpawn;

	public float tiempoRandom;

	private float tiempoActual;

	private int tiposAviones;

	private int tipoActual;

	public GameObject[] objetosParaFuncionamiento;

	public spawnerAviones()
	{
		tiempoSpawn = 30f;
		tiempoRandom = 10f;
	}

	public virtual void Awake()
	{
		resetearReloj();
		tiposAviones = ((System.Array)aviones).Length;
	}

	public virtual void Update()
	{
		// The clock starts at a random value in [-tiempoRandom/2, tiempoRandom/2]. With 30 and 10
		// that spaces spawns between 25 and 35 seconds.
		tiempoActual += Time.deltaTime;
		// The spawner removes itself once every object in objetosParaFuncionamiento is gone; an
		// empty array does the same on the first frame.
		if (!funcionar())
		{
			Destroy((Object)((Component)this).gameObject);
		}
		if (!(tiempoActual <= tiempoSpawn))
		{
			if (!funcionar())
			{
				Destroy((Object)((Component)this).gameObject);
				return;
			}
			spawn(tipoActual);
			resetearReloj();
			// Plane types are launched in turn, wrapping back to the first after the last.
			tipoActual = checked(tipoActual + 1);
			if (tipoActual >= tiposAviones)
			{
				tipoActual = 0;
			}
		}
	}

	public virtual void resetearReloj()
	{
		tiempoActual = UnityEngine.Random.Range((0f - tiempoRandom) / 2f, tiempoRandom / 2f);
	}

	public virtual bool funcionar()
	{
		int num = 0;
		foreach (GameObject gameObject in objetosParaFuncionamiento)
		{
			if ((Object)gameObject != (Object)null)
			{
				num = checked(num + 1);
			}
		}
		return num > 0;
	}

	public virtual void spawn(int tipo)
	{
		object obj = Instantiate((Object)aviones[tipo], ((Component)this).transform.position, ((Component)this).transform.rotation);
		// The prefab must carry comportamientoAvionEnemigo; the routes are set before
		// asignarWaypointsDespegue reads them.
		object obj2 = UnityRuntimeServices.Invoke(obj, "GetComponent", new object[1] { "comportamientoAvionEnemigo" }, typeof(MonoBehaviour));
		RuntimeServices.SetProperty(obj2, "waypointsDespegue", waypointsDespegue);
		RuntimeServices.SetProperty(obj2, "waypointsPatrulla", waypointsPatrulla);
		UnityRuntimeServices.Invoke(obj2, "asignarWaypointsDespegue", new object[0], typeof(MonoBehaviour));
		GameObject gameObject = GameObject.FindWithTag("Player");
		// The player is told about the new enemy only if a Player-tagged object exists.
		if ((Object)gameObject != (Object)null)
		{
			UnityRuntimeServices.Invoke(gameObject.GetComponent("comportamientoNave"), "agregarEnemigo", new object[0], typeof(MonoBehaviour));
		}
	}

	public virtual void Main()
	{
	}
}
