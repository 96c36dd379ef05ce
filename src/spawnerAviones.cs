/*
 * Spawns enemy planes in turn from aviones at this transform, handing each one the takeoff and
 * patrol waypoints and registering it with the player. The spawner runs only while at least one of
 * objetosParaFuncionamiento still exists, and destroys itself otherwise.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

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
		tiposAviones = aviones.Length;
	}

	public virtual void Update()
	{
		tiempoActual += Time.deltaTime;
		if (!funcionar())
		{
			Destroy(gameObject);
		}
		if (!(tiempoActual <= tiempoSpawn))
		{
			// Destroy takes effect at frame end, so this check keeps a doomed spawner from
			// spawning this frame.
			if (!funcionar())
			{
				Destroy(gameObject);
				return;
			}
			spawn(tipoActual);
			resetearReloj();
			tipoActual++;
			if (tipoActual >= tiposAviones)
			{
				tipoActual = 0;
			}
		}
	}

	public virtual void resetearReloj()
	{
		// Starting the clock at a random offset within ±tiempoRandom/2 spreads the spawns: with 30
		// and 10, each gap lasts 25 to 35 seconds.
		tiempoActual = UnityEngine.Random.Range((0f - tiempoRandom) / 2f, tiempoRandom / 2f);
	}

	public virtual bool funcionar()
	{
		int activos = 0;
		foreach (GameObject objeto in objetosParaFuncionamiento)
		{
			if (objeto != null)
			{
				activos++;
			}
		}
		// An empty or fully destroyed list gives false.
		return activos > 0;
	}

	public virtual void spawn(int tipo)
	{
		object avion = Instantiate(aviones[tipo], transform.position, transform.rotation);
		object comportamiento = UnityRuntimeServices.Invoke(avion, "GetComponent", new object[1] { "comportamientoAvionEnemigo" }, typeof(MonoBehaviour));
		RuntimeServices.SetProperty(comportamiento, "waypointsDespegue", waypointsDespegue);
		RuntimeServices.SetProperty(comportamiento, "waypointsPatrulla", waypointsPatrulla);
		// The waypoint arrays are set first so that asignarWaypointsDespegue can use them.
		UnityRuntimeServices.Invoke(comportamiento, "asignarWaypointsDespegue", new object[0], typeof(MonoBehaviour));
		GameObject jugador = GameObject.FindWithTag("Player");
		if (jugador != null)
		{
			UnityRuntimeServices.Invoke(jugador.GetComponent("comportamientoNave"), "agregarEnemigo", new object[0], typeof(MonoBehaviour));
		}
	}

	public virtual void Main()
	{
	}
}
