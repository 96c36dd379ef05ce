using System;
using UnityEngine;

[Serializable]
#pragma warning disable 0168
#pragma warning disable 0219
public class comportamientoTorreta : MonoBehaviour{

	public float tiempoDisparo; // Tiempo entre disparo y disparo
	public int n_balas; // Numero de balas antes de descanso
	public float tiempoDescanso; // Tiempo que la torreta estara parada antes de disparar de nuevo.
	public float distanciaDisparo; // Distancia minima necesaria para comenzar a disparar.
	private float tiempoDisparoActual; // Tiempo entre disparo y disparo actual
	private float tiempoDescansoActual; // Tiempo descanso actual
	private int n_balasActual; // Balas disparadas en la tanda actual.
	private bool descansando; // true cuando esta descansando.
	public Transform bala; // Balas que lanzara la torreta.
	private Transform player; // Player.
	public bool lockOnPlayer; //  True--> La torreta sigue al jugador sin desviacion alguna.
	
	// Variables de pausa necesarias
	public bool pausa;
	
	public comportamientoTorreta(){
		tiempoDisparo = 1.0f;
		n_balas = 20;
		tiempoDescanso = 7.0f;
		distanciaDisparo = 100;
		lockOnPlayer = true;
	}

	public virtual void Start (  ) 
	{
		Messenger.instance.Listen("juegoPausa",this);
	}

	public virtual void _JuegoPausa ( MessageJuegoPausa msg ) 
	{
		pausa = msg.pausa;
	}

	public virtual void Awake (  ) 
	{
		GameObject tmpPlayer = GameObject.FindWithTag("Player");
		if(tmpPlayer!=null){
			player = tmpPlayer.transform;
		}
	}

	/**
	* Se encarga de comenzar a disparar cuando la torreta haya llegado al estado de disparo.
	*/
	public virtual void Update (  ) 
	{
		// Si no esta en pausa..gestionamos tiempos y disparo.
		if(!pausa){
			// The interval timer keeps running during rest, so the first shot after rest can fire
			// at once.
			tiempoDisparoActual = tiempoDisparoActual +Time.deltaTime;
			
			// Si hay un player en escena..gestionamos tiempos y disparo.
			if(player!=null){
				// Si ha llegado al tiempo entre disparo y disparo, no esta descansando y esta lo suficientemente cerca, disparamos.
				if((tiempoDisparoActual > tiempoDisparo && !descansando) && !(Vector3.Distance(transform.position, player.position) >= distanciaDisparo)){
					tiempoDisparoActual = 0;

					if (lockOnPlayer){
						// The bullet spawns 15 units ahead of the barrel and aims 30 units ahead
						// of the player along its forward, leading the moving craft.
						Instantiate(bala, transform.position + transform.forward * 15, Quaternion.LookRotation(player.position - (transform.position + transform.forward * 15) + player.forward * 30));
					}else{
						// El jugador no es el objetivo de la torreta, asi que lanzara la bala con su misma rotacion..
						Instantiate(bala, transform.position + transform.forward * 15, transform.rotation);
					}

					// After n_balas shots (20 by default) the turret rests; the timer reset above
					// means rest begins right after the last shot.
					n_balasActual = n_balasActual+1;

					// Si ha llegado al numero de balas de limite.
					if(n_balasActual>=n_balas){
						descansando = true;
					}
				}
				
				// Si esta descansando
				if(descansando){
					tiempoDescansoActual += Time.deltaTime;

					// Si ha llegado el tiempo de descanso, volvemos a alcanzar el estado de disparo.
					if(tiempoDescansoActual > tiempoDescanso){
						// Clearing the shot count and rest timer together starts a fresh burst of
						// n_balas after tiempoDescanso seconds.
						tiempoDescansoActual = 0;
						n_balasActual = 0;
						descansando = false;
					}
				}
			}
		}
	}

	public virtual void Main (  ) {}
}
