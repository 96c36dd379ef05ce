/*
 * A pickup carrying an energia amount that spins 70 degrees per second about world up and can play
 * its clip when sound is enabled.
 */
using UnityEngine;

[System.Serializable]
public class comportamientoItemEnergia : MonoBehaviour {
	public int energia = 500;
	public AudioClip sonido;
	
	public virtual void  Update (){
		transform.RotateAround (transform.position, Vector3.up, 70 * Time.deltaTime);
	}
	
	public virtual void  playSonido (){
		if ((PlayerPrefs.GetInt("sonidoActivo", 1) == 1)) {
			AudioSource.PlayClipAtPoint(sonido, transform.position);
		}
	}
}
