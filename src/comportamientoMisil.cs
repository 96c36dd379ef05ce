/*
 * Flies a missile forward at velocidad, trailing smoke every tiempoHumo seconds and exploding when
 * tiempoVida runs out or when it touches ground, a flare, a building, an enemy or a player. Once
 * tiempoActivo has run out it homes on locked. Missiles whose tagPerseguir is Player retarget each
 * frame to the nearest player in range, and others keep whatever locked already holds. Hits
 * construct a damage message carrying golpe as an int before explotar spawns the explosion and
 * destroys the missile.
 */
using UnityEngine;

[System.Serializable]
public class comportamientoMisil : MonoBehaviour {
	public float velocidad = 1f;
	public GameObject humoBala ;
	public float tiempoHumo = 0.3f;
	public GameObject explosion ;
	public float golpe = 1000f;
	
	private float tiempoHumoActual;
	
	public GameObject locked ;
	
	public float  smoothLock = 0.1f;
	public float  distanciaActivo = 100f;
	public float tiempoVida = 5.0f;
	public float  fuerzaSeguimiento = 0.05f;
	public NetworkPlayer creador ;
	public float tiempoActivo = 2f;
	
	public AudioClip  sonido ;
	
	public string tagPerseguir = "enemigo";
	
	public virtual void  Awake (){
		if ((PlayerPrefs.GetInt("sonidoActivo", 1) == 1)) {
			AudioSource.PlayClipAtPoint(sonido, transform.position);
		}
		if ((tagPerseguir == "Player")) {
			// Player-hunting missiles lock onto the first object found with that tag at spawn.
			locked = GameObject.FindGameObjectsWithTag(tagPerseguir)[0];
		}
	}
	
	public virtual void  Update (){
		tiempoHumoActual = tiempoHumoActual + Time.deltaTime;
		// With tiempoActivo 2, the missile flies straight for its first two seconds.
		tiempoActivo -= Time.deltaTime;
		
		// direccion runs first so it can retarget locked before the steering reads it.
		if ((direccion() && tiempoActivo < 0 )) {
			var dirWaypointSiguiente = (locked.transform.position - transform.position) ;
			// Turn rate scales with fuerzaSeguimiento and frame time, so homing is gradual.
			transform.forward = Vector3.Lerp (transform.forward, dirWaypointSiguiente, (fuerzaSeguimiento) * Time.deltaTime);
		}
		
		transform.position = transform.position + ( transform.forward * velocidad * Time.deltaTime );
		
		
		if ((tiempoHumoActual > tiempoHumo)) {
			UnityEngine.Object.Instantiate (humoBala, transform.position - transform.forward, Quaternion.identity);
			tiempoHumoActual = 0;
		}
		
		this.tiempoVida -= Time.deltaTime;
		
		if ((this.tiempoVida < 0 )) {
			explotar();
		}
	}
	
	public virtual bool  direccion (){
		if ((tagPerseguir == "Player")) {
			GameObject[] listaPlayer = GameObject.FindGameObjectsWithTag(tagPerseguir);
			int menor = -1;
			GameObject player = null;
			
			for (int i = 0; i < listaPlayer.Length; i++) {
				var distancia = Vector3.Distance (gameObject.transform.position, listaPlayer[i].transform.position) ;
				if (menor == -1) {
					player = listaPlayer[i];
					// Distances are truncated to whole units before comparison, so 99.7 counts as
					// 99.
					menor = (int)distancia;
				}else {
					if (distancia < menor) {
						player = listaPlayer[i];
						menor = (int)distancia;
					}	
				}
			}
			
			
			if ((player != null && menor < distanciaActivo)) {
				// Retargets the missile at the nearest player; with distanciaActivo 100, only
				// players within 100 units are tracked.
				locked = player;
				return true;
			}
		}else {
			// Non-player missiles home on locked only if something has set it; otherwise they fly
			// straight.
			if ((locked != null )) {
				return true;
			}
		}
		return false;
	}
	

	public virtual void  OnTriggerEnter ( Collider other  ){
		// Also explodes on any trigger once the missile is at or below height zero.
		if ((other.CompareTag("suelo")|| other.CompareTag("flare") || transform.position.y <= 0 )) {
			explotar();
		}
		if ((other.CompareTag("edificio"))) {
			new MessageEdificioGolpe (other.gameObject, (int) golpe);
			explotar();
		}
		if ((other.CompareTag("enemigo"))) {
			print ("choque");
			new MessageEnemigoGolpe (other.gameObject, (int) golpe);
			explotar();
		}
		if ((other.CompareTag("Player") || other.name == "collider" )) {
			// Player hits name no target; the message carries only the damage.
			new MessageNaveGolpe ((int) golpe);
			explotar ();
		}
	}
	
	public virtual void  explotar (){
		UnityEngine.Object.Instantiate (explosion, transform.position, Quaternion.identity);
		UnityEngine.Object.Destroy (gameObject);
	}
}
