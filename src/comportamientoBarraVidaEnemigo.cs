/*
 * Draws an enemy's health bar as a child object whose x scale follows the parent's
 * comportamientoEnergia, updated only while the player's ship is within 900 units.
 */
using UnityEngine;

[System.Serializable]
public class comportamientoBarraVidaEnemigo : MonoBehaviour {
	private Transform miNave ;
	
	private float  energiaInicial ;
	private float  energiaActual ;
	private float  escalaInicial ;
	
	private comportamientoEnergia componente ;
	
	
	public virtual void  Awake (){
		GameObject jugador = GameObject.FindWithTag("Player");
		
		if ((jugador != null)) {
			miNave = jugador.transform;
		}
			
		
		componente = transform.parent.GetComponent<comportamientoEnergia>();
		// Energy at Awake is taken as full: with 1200 then and 600 now, the bar is half its
		// starting width.
		energiaInicial = System.Convert.ToSingle (componente.energia);
		escalaInicial = transform.localScale.x;
	}
	
	public virtual void  Update (){
		if ((miNave != null && Vector3.Distance (transform.position, miNave.position) < 900)) {
			energiaActual = System.Convert.ToSingle (componente.energia);
			Vector3 escala = transform.localScale;
			escala.x = escalaInicial * energiaActual / energiaInicial;
			transform.localScale = escala;
			transform.LookAt(miNave);
			transform.Rotate (90.0f, 0.0f, 0.0f);
		}//por ultimo siempre mira a los jugadores
	}
}
