/*
 * Moves the object forward toward the current waypoint each frame and takes the next one once it
 * is within 25 units. Messenger's "juegoPausa" message sets pausa, which freezes movement. After
 * the last waypoint the target stays the same, so every later frame in range raises
 * idWaypointActual again, and the dust stops once it reaches Length + 1.
 */
using System;
using UnityEngine;

[Serializable]
public class movimientoWaypoints : MonoBehaviour
{
	public Transform[] waypoints;

	private Transform waypointActual;

	public int idWaypointActual;

	public int velocidad;

	public bool polvoActivado;

	public bool pausa;

	public movimientoWaypoints()
	{
		velocidad = 10;
		polvoActivado = true;
	}

	public virtual void Start()
	{
		Messenger.instance.Listen("juegoPausa", this);
	}

	public virtual void _JuegoPausa(MessageJuegoPausa msg)
	{
		pausa = msg.pausa;
	}

	public virtual void Awake()
	{
		if (waypoints.Length > 0)
		{
			waypointActual = waypoints[0];
		}
		emitirPolvo(polvoActivado);
	}

	public virtual void Update()
	{
		if (waypoints.Length > 0 && !pausa)
		{
			// Heading turns only 0.001 × deltaTime of the way toward p per frame, so steering is
			// very gradual.
			Vector3 p = waypointActual.position - transform.position;
			transform.forward = Vector3.Lerp(transform.forward, p, 0.001f * Time.deltaTime);
			transform.position = transform.position + transform.forward * velocidad * Time.deltaTime;
			if (!(Vector3.Distance(transform.position, waypointActual.position) >= 25f))
			{
				idWaypointActual++;
				if (idWaypointActual >= waypoints.Length)
				{
					// Integer halving: 10 becomes 5, 2, 1, then 0 over the frames spent in range.
					velocidad /= 2;
				}
				else
				{
					waypointActual = waypoints[idWaypointActual];
				}
				if (idWaypointActual == waypoints.Length + 1)
				{
					emitirPolvo(emitir: false);
					print("parar");
				}
			}
		}
	}

	public virtual void emitirPolvo(bool emitir)
	{
		Transform polvo = transform.Find("polvo1");
		if (polvo != null)
		{
			polvo.gameObject.particleEmitter.emit = emitir;
			polvo = transform.Find("polvo2");
			polvo.gameObject.particleEmitter.emit = emitir;
		}
	}

	public virtual void Main()
	{
	}
}
