using System;
using UnityEngine;

[Serializable]
#pragma warning disable 0168
#pragma warning disable 0219
public class comportamientoUFO : MonoBehaviour{

	// Variables necesarias.
	public float tiempoVuelo; // Tiempo durante el cual volara hacia el player.
	private float tiempoVueloActual; // Contador.
	public float tiempoStop; // Tiempo durante el cual permanecera parado.
	private float tiempoStopActual; // contador.
	private comportamientoAvionEnemigo componente; // Componente comportamientoAvionEnemigo.
	private int velocidadVuelo; // Velocidad de vuelo original almacenada.
	
	// Variables de pausa necesarias
	public bool pausa;
	
	// Sonido activo
	private bool sonidoActivo;
	
	public comportamientoUFO(){
		tiempoVuelo = 1.0f;
		tiempoStop = 3.0f;
		sonidoActivo = true;
	}

	public virtual void _JuegoSonido ( MessageJuegoSonido msg ) 
	{
		sonidoActivo = msg.activo;
		AudioSource sonido = (AudioSource)this.gameObject.GetComponent(typeof(AudioSource));
		
		if(sonido!=null){
			sonido.enabled = sonidoActivo;
		}
	}

	public virtual void Start (  ) 
	{
		Messenger.instance.Listen("juegoPausa",this);
		Messenger.instance.Listen("juegoSonido",this);
	}

	public virtual void _JuegoPausa ( MessageJuegoPausa msg ) 
	{
		pausa = msg.pausa;
	}

	public virtual void Awake (  ) 
	{
		// Requires a comportamientoAvionEnemigo on the same object; Awake fails otherwise.
		componente = (comportamientoAvionEnemigo)this.gameObject.GetComponent("comportamientoAvionEnemigo");
		// The cruise speed is stored once as an int, so a fractional speed is truncated when
		// restored.
		velocidadVuelo = ((int)(componente.velocidadVuelo));
	}

	public virtual void Update (  ) 
	{
		// Cuando no este en pausa, updatea tiempos.
		if(!pausa){
			tiempoVueloActual += Time.deltaTime;

			// Comprobacion de existencia del foco al que seguir.
			if(GameObject.FindWithTag("Player")!=null){	
				// Si el tiempo de vuelo sobrepasa la distancia de tiempo de vuelo o el objetivo esta lo suficientemente cerca, detiene la nave enemiga
				if(tiempoVueloActual >= tiempoVuelo || !(Vector3.Distance(transform.position,GameObject.FindWithTag("Player").transform.position) >= 50)){
					componente.velocidadVuelo = 0;
					tiempoStopActual += Time.deltaTime;
					
					// Si ha sobrepasado el tiempo de parada, ha llegado a su fin y ahora vuelve a buscar al objetivo..
					if(tiempoStopActual >= tiempoStop){
						
						// Restoring speed and clearing both timers starts the next spurt toward
						// the player.
						componente.velocidadVuelo = velocidadVuelo;
						tiempoStopActual = 0;
						tiempoVueloActual = 0;
					}
				}else{
					// Mientras vuela hacia el player, recupera la velocidad que una pausa detuvo.
					componente.velocidadVuelo = velocidadVuelo;
				}
			}
		}else{
			// Mientras este en pausa, la nave no se mueve.
			componente.velocidadVuelo = 0;
		}			
	}

	public virtual void Main (  ) {}
}
