/*
 * Flies an enemy plane through a state machine run from Update. State 0 follows the takeoff
 * waypoints in order, state 1 loops the patrol waypoints, and state 2 chases the Player-tagged
 * object while it stays within distanciaAlerta, dropping back to patrol once it leaves. Awake
 * picks the starting state and caches the player. A trigger hit on ground, water or a building
 * sets the plane's comportamientoEnergia to -1 so that component destroys it.
 */
using UnityEngine;

[System.Serializable]
public class comportamientoAvionEnemigo : MonoBehaviour {
	/// <summary>
	/// 0 is takeoff, 1 patrol and 2 chase; Awake sets -1 when takeoff waypoints exist but the
	/// inspector value is not 0, and Update has no case for -1.
	/// </summary>
	public int estado ;
	public Transform[] waypointsDespegue ;
	public float aceleracionDespegue = 1f;
	public Transform[] waypointsPatrulla ;
	public float velocidadVuelo = 10f;
	private Transform waypointActual ;
	private int idWaypointActual = 0;
	
	public float distanciaAlerta = 300f;
	
	public Transform player;
	public float  escalarAlturaAdicional;
	public float smoothPersecucion = 0.06f;
	
	public virtual void  Awake () {
		if (waypointsDespegue.Length > 0) {
			if (estado == 0) {
				asignarWaypointsDespegue();
			}
			else{
				estado = -1;
			}
		}
		if (estado == 1) {
			waypointActual = waypointsPatrulla[idWaypointActual];
		}
		GameObject jugador = GameObject.FindWithTag("Player");
		if ((jugador != null)) {
			player = jugador.transform;
		}
	}
	
	public virtual void  asignarWaypointsDespegue (){
		waypointActual = waypointsDespegue[0];
		estado = 0;
	}
	
	public virtual void  Update (){
		switch (estado){
		case 0 :
			if (waypointsDespegue.Length > 0) {
				var finalDirWp = (waypointActual.position - transform.position) ;
				// Eases the heading toward the waypoint by 0.05 times the frame time, so turns are
				// gradual.
				transform.forward = Vector3.Lerp (transform.forward, finalDirWp,  0.05f * Time.deltaTime);
				// Speed grows with each waypoint reached: with aceleracionDespegue 1, the plane
				// moves 1 unit/s toward the first waypoint and 3 units/s toward the third.
				transform.position = transform.position + ( transform.forward * aceleracionDespegue * (idWaypointActual + 1) * Time.deltaTime) ;
				
				
				// A takeoff waypoint counts as reached within 8 units; patrol uses a looser 15.
				if ((Vector3.Distance(transform.position, waypointActual.position) < 8.0)) {
					idWaypointActual++;
					if ((idWaypointActual >= waypointsDespegue.Length)) {
						// Index resets so patrol starts at waypointsPatrulla[0], if there is one.
						estado = 1;
						idWaypointActual = 0;
						if (waypointsPatrulla.Length > 0) waypointActual = waypointsPatrulla[idWaypointActual];
					}
					else{
						waypointActual = waypointsDespegue[idWaypointActual];
					}
				}
			}
			break;
		case 1 :
			if (waypointsPatrulla.Length > 0) {
				var dirWaypointSiguiente = (waypointActual.position - transform.position) ;
				transform.forward = Vector3.Lerp (transform.forward, dirWaypointSiguiente, 0.006f * Time.deltaTime);
				transform.position = transform.position + ( transform.forward * velocidadVuelo * Time.deltaTime );
				
				if ((Vector3.Distance(transform.position, waypointActual.position) < 15.0f)) {
					idWaypointActual++;
					if ((idWaypointActual >= waypointsPatrulla.Length)) {
						idWaypointActual = 0;
						waypointActual = waypointsPatrulla[idWaypointActual];
					}
					else{
						waypointActual = waypointsPatrulla[idWaypointActual];
					}
				}
			}
			
			// Checked on every patrol frame, even with no patrol waypoints, so a nearby player
			// switches the plane to chase.
			if (player != null && Vector3.Distance (transform.position, player.position) < distanciaAlerta) {
					estado = 2;
			}
		break;
		case 2 :
			if ((player != null && Vector3.Distance (transform.position, player.position) < distanciaAlerta)) {
				transform.forward = Vector3.Slerp(transform.forward, (player.position - transform.position), smoothPersecucion * Time.deltaTime);
				transform.position = transform.position + ( transform.up * escalarAlturaAdicional) + ( transform.forward * velocidadVuelo * Time.deltaTime) ;
			} else {
				estado = 1;
			}
		break;
		}
	}

	public virtual void  OnTriggerEnter ( Collider other  ){
		if ((other.CompareTag("suelo") || other.CompareTag("agua") || other.CompareTag("edificio"))) {
			// Energy of -1 makes comportamientoEnergia's Update run its destruction path; the
			// GameObject must carry that component.
			gameObject.GetComponent<comportamientoEnergia>().energia = -1;
		}
	}

}
