/*
 * Moves a projectile straight along its forward axis at velocidad units per second, puffing smoke
 * and playing its sound on spawn. On a trigger with ground, a building, an enemy or an object
 * named collider it leaves smoke and destroys itself. Building and enemy hits also construct a hit
 * message carrying the target and golpe truncated to an int.
 */
using UnityEngine;
using System;

[System.Serializable]
public class comportamientoBala : MonoBehaviour {
	public float velocidad = 1f;
	public GameObject humoBala ;
	public float golpe = 50f;
	public  bool idPadre ;
	public NetworkViewID  esMio ;

	public int nivel = 1 ;
	
	public AudioClip  sonido ;
	
	
	public virtual void  Awake (){
		UnityEngine.Object.Instantiate (humoBala, transform.position - 5.0f * transform.forward, Quaternion.identity);
		// Sound plays unless the sonidoActivo preference has been set to something other than 1; a
		// missing key counts as on.
		if ((PlayerPrefs.GetInt("sonidoActivo", 1) == 1)) {
			AudioSource.PlayClipAtPoint(sonido, transform.position);
		}
	}
	
	public virtual void  Update (){
		transform.position = transform.position + ( transform.forward  * velocidad * Time.deltaTime );
	}

	public virtual void  OnTriggerEnter ( Collider other  ){
		if ((other.CompareTag("suelo"))) {
			UnityEngine.Object.Instantiate (humoBala, transform.position, Quaternion.identity);
			UnityEngine.Object.Destroy (gameObject);
		}
		if ((other.CompareTag("edificio"))) {
			new MessageEdificioGolpe (other.gameObject, (int) golpe);
			UnityEngine.Object.Instantiate (humoBala, transform.position, Quaternion.identity);
			UnityEngine.Object.Destroy (gameObject);
		}
		if ((other.CompareTag("enemigo"))) {
			new MessageEnemigoGolpe (other.gameObject, (int) golpe);
			UnityEngine.Object.Instantiate (humoBala, transform.position, Quaternion.identity);
			UnityEngine.Object.Destroy (gameObject);
		}
		if ((other.name == "collider")) {
			UnityEngine.Object.Instantiate (humoBala, transform.position, Quaternion.identity);
			UnityEngine.Object.Destroy (gameObject);
		}
	}
}
