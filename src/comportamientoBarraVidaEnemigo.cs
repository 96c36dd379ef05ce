using UnityEngine;

[System.Serializable]
public class comportamientoBarraVidaEnemigo : MonoBehaviour {
	private Transform miNave ;
	
	private float  energiaInicial ;
	private float  energiaActual ;
	private float  escalaInicial ;
	
	private comportamientoEnergia componente ;
	
	
	public virtual void  Awake (){
		GameObject finalObject = GameObject.FindWithTag("Player");
		
		if ((finalObject != null)) {
			miNave = finalObject.transform;
		}
			
		
		// Needs a parent with comportamientoEnergia; energiaInicial is taken once, so energy of
		// 600 out of 1200 gives half the starting width.
		componente = transform.parent.GetComponent<comportamientoEnergia>();
		energiaInicial = System.Convert.ToSingle (componente.energia);
		escalaInicial = transform.localScale.x;
	}
	
	public virtual void  Update (){
		// Only updated within 900 units of the player.
		if ((miNave != null && Vector3.Distance (transform.position, miNave.position) < 900)) {
			energiaActual = System.Convert.ToSingle (componente.energia);
			float finalScale = (escalaInicial * energiaActual / energiaInicial);
			Vector3 finalObject2 = transform.localScale;
			
			
			finalObject2.x = finalScale;
			
			Vector3 scale = finalObject2;
			this.transform.localScale = scale;
			transform.LookAt(miNave);
			// Tilts the bar after LookAt so its face points at the player.
			transform.Rotate (90.0f, 0.0f, 0.0f);
		}//por ultimo siempre mira a los jugadores
	}
}
