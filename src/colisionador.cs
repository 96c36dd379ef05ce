/*
 * Handles trigger contacts for the plane, working on the parent object's comportamientoNave. Items
 * add missiles or energy (energy is capped at energiaInicial) and are then destroyed. Bullets and
 * missiles become a plane-hit message carrying their damage. Touching an enemy hurts both the
 * plane and the enemy. Ground, buildings, water, or plane energy at or below zero call
 * destruirNave, which spawns the explosion, sends the death message and hides the GUITextures
 * under 'pantalla'.
 */
using UnityEngine;

[System.Serializable]
public class colisionador : MonoBehaviour
{
	public Transform explosion;

	public void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("item"))
		{
			comportamientoItemMisiles compMisiles = other.gameObject.GetComponent<comportamientoItemMisiles>();
			if (compMisiles != null)
			{
				transform.parent.gameObject.GetComponent<comportamientoNave>().misiles += compMisiles.numMisiles;
				compMisiles.playSonido();
			}
			comportamientoItemEnergia compEnergia = other.gameObject.GetComponent<comportamientoItemEnergia>();
			if (compEnergia != null)
			{
				transform.parent.gameObject.GetComponent<comportamientoNave>().energiaNave += compEnergia.energia;
				if (transform.parent.gameObject.GetComponent<comportamientoNave>().energiaNave > transform.parent.gameObject.GetComponent<comportamientoNave>().energiaInicial)
					transform.parent.gameObject.GetComponent<comportamientoNave>().energiaNave = transform.parent.gameObject.GetComponent<comportamientoNave>().energiaInicial;
				transform.parent.gameObject.GetComponent<comportamientoNave>().actualizarBarra();
				compEnergia.playSonido();
			}
			Destroy(other.gameObject);
		}
		int golpe = 0;
		if (other.CompareTag("bala"))
			golpe = (int) other.gameObject.GetComponent<comportamientoBala>().golpe;
		if (other.CompareTag("misil"))
			golpe = (int) other.gameObject.GetComponent<comportamientoMisil>().golpe;
		// Sent for every contact, with 0 for tags other than bullet and missile.
		new MessageNaveGolpe(golpe);
		if (other.CompareTag("enemigo"))
		{
			// The plane takes three times the enemy's current energy, and the enemy is sent a hit
			// of 5000.
			golpe = 3 * other.gameObject.GetComponent<comportamientoEnergia>().energia;
			new MessageNaveGolpe(golpe);
			new MessageEnemigoGolpe(other.gameObject, 5000);
		}
		if (other.CompareTag("suelo") || other.CompareTag("edificio") || other.CompareTag("agua") || transform.parent.gameObject.GetComponent<comportamientoNave>().energia <= 0)
			destruirNave();
	}

	public void destruirNave()
	{
		Instantiate(explosion, transform.position, Quaternion.identity);
		new MessageNaveMuerte();
		GUITexture[] pantalla = GameObject.Find("pantalla").GetComponentsInChildren<GUITexture>();
		foreach (GUITexture p in pantalla)
			p.enabled = false;
	}
}
