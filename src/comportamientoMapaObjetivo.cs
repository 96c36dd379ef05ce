using System;
using UnityEngine;
using System.Collections;

[Serializable]

#pragma warning disable 0168
#pragma warning disable 0219
public class comportamientoMapaObjetivo : MonoBehaviour{

	public Vector2 posicion; // Posicion actual de la imagen
	private Vector2 posicionMapa; // Posicion mapa
	private Texture punto; // Textura que pintaremos.
	private int estadoEscena; // Estado 0:Deshabilitada - 1:Habilitada - 2:Pasado el nivel.
	public int[] escenasRequisito; // array de numeros que indican las escenas que hay que pasar para acceder a este nivel.
	private bool visible; // visible indica si el punto es visible en el mapa, esto depende de las escenas necesarias para progresar.
	public Texture puntoPasado; // para cuando el nivel esta habilitado y pasado
	public Texture puntoDeshabilitado; // Para cuando el nivel no esta disponible
	public Texture puntoHabilitado; // Para cuando el nivel esta disponible para pasar.
	public GUIText descripcion; // GUIText para la descripcion.
	public String descripcionEscena; // Descripcion de escena.
	public String nombreEscena; // Nombre de escena
	public int numeroEscena; // Numero que acompanya a la escena. ( se utiliza para guardar su estado).
	public float valor; // el valor en puntos de dejbloqueo del nivel.
	private float x_inicial; // Posicion de la imagen en funcion del mapa en sentido de la X.
	private float y_inicial; // Posicion de la imagen en funcion del mapa en sentido de la Y.
	
	public comportamientoMapaObjetivo() { visible = true; }
	
	/**
	 * Guarda la posicion relativa del objetivo.
	 */
	public virtual void Awake (  ) 
	{
		// Comprobamos si el puntoActual es visible..
		for(int i = 0; i < escenasRequisito.Length; ++i){
			// Each required level must be saved with state 2 (passed); any other value, or a
			// missing key read as 0, hides this point.
			if(PlayerPrefs.GetInt(("estadoEscena"+escenasRequisito[i]))!=2){
				visible = false;
			}
		}
		
		// Si es visible..
		if(visible){
			// Posicion especifica de la imagen.
			x_inicial = posicion.x;
			y_inicial = posicion.y;
			
		//	Descripcion de dicha imagen.
			descripcion = transform.Find("descripcion").guiText;
		
 			// Obtenemos el estado de la escena para mostrar su imagen y acciones a realizar cuando pulse el usuario.
			if(!PlayerPrefs.HasKey("estadoEscena"+numeroEscena)){
				PlayerPrefs.SetInt("estadoEscena"+numeroEscena, estadoEscena);
			}else{
				estadoEscena = PlayerPrefs.GetInt("estadoEscena"+numeroEscena);
			}
			
			// estadoEscena --> 0:Deshabilitada - 1:Habilitada - 2:Pasado el nivel.
			switch(estadoEscena){
				case 0: 
					punto = puntoDeshabilitado;
					break;
				case 1:
					punto = puntoHabilitado;
					break;
				case 2:
					punto = puntoPasado;
					break;
			}
			
			// Posicion del mapa
			posicionMapa = new Vector2(GameObject.Find("mapa").guiTexture.pixelInset.x,GameObject.Find("mapa").guiTexture.pixelInset.y);
			
			// Escribimos la descripcion con el valor de coste.
			StartCoroutine(escribirDescripcion(""));
		}
	}
	
	/**
	 * Escribe la descripcion durante 3 segundos y pasado el tiempo vuelve a poner el costo en puntos.
	 */
	public virtual IEnumerator  escribirDescripcion ( String texto  ){
		// Si no hay texto, el string permanece vacio, pues tenemos que escribir "bloqueado-costo puntos" o "activado"
		if(texto==""){
		// 0.. bloqueado , 1.. desbloqueado
			if(estadoEscena==0){ // punto bloqueado
				// Without a message, the lasting label for the current state is shown at once and
				// the coroutine ends without yielding.
				descripcion.text = (valor).ToString() +" points";
			}
			else if(estadoEscena==1){ // punto activado
				descripcion.text = "Attack!";
			}
			else { // pasado el punto
				descripcion.text = "Passed";
			}	
	
		
		}else{ // guardamos momentaneamente la descripcion pasada.
			descripcion.text = texto;
			// A temporary message stays for 3 seconds, then the label goes back to reflect
			// estadoEscena, which may have changed meanwhile.
			yield return new WaitForSeconds(3);
			
			// Despues de los 3 segundos, seguimos mostrando la descripcion de puntos necesarios.
			if(estadoEscena==0){ // punto bloqueado
					descripcion.text = (valor).ToString() +" points";
			}
			else if(estadoEscena==1){ // punto activado
					descripcion.text = "Attack!";
			}
			else { // pasado el punto
					descripcion.text = "Passed";
			}
		}
	}

	/**
	 * Posicion actual de la imagen e interaccion.
	 */
	public virtual void OnGUI (  ) 
	{
		if(visible){
			// Optimizamos pixeles.
			float coeficienteAnchoX = Screen.width / 600f;
			float coeficienteAltoY = Screen.height / 450f;
			
			// Posicion X escalada actualizada.
			posicion.x = ((( x_inicial + ((comportamientoMapa)GameObject.Find("mapa").GetComponent("comportamientoMapa")).trasladaX) *coeficienteAnchoX));
			// Posicion Y escalada actualizada.
			posicion.y = ((( y_inicial + ((comportamientoMapa)GameObject.Find("mapa").GetComponent("comportamientoMapa")).trasladaY) *coeficienteAltoY));
			// Posicion mapa
			posicionMapa = new Vector2(GameObject.Find("mapa").guiTexture.pixelInset.x,GameObject.Find("mapa").guiTexture.pixelInset.y);
			
			// actualizamos posicion de la descripcion.
			descripcion.pixelOffset = new Vector2(posicion.x-(posicionMapa.x - GameObject.Find("mapa").guiTexture.pixelInset.x) - Screen.width/2+punto.width/2,-(posicion.y-(posicionMapa.y - GameObject.Find("mapa").guiTexture.pixelInset.y - punto.height - 10))+Screen.height/2);
			
			// Dibujamos la "imagen" como boton.
			if( GUI.Button( new Rect(posicion.x-(posicionMapa.x - GameObject.Find("mapa").guiTexture.pixelInset.x)-5,posicion.y-(posicionMapa.y - GameObject.Find("mapa").guiTexture.pixelInset.y), punto.width+10, punto.height+10),new GUIContent(punto, descripcionEscena) ) ) { // <-- image of button / hover text
				
				// Si la escena esta desbloqueada o completada..cargaremos la escena.
				if(estadoEscena == 1 || estadoEscena == 2){
					// escenaActual records which level is being played, under the same number used
					// for its saved state.
					PlayerPrefs.SetInt("escenaActual",numeroEscena);
					Application.LoadLevel(nombreEscena);
				}
				
				// Si la escena esta bloqueada.
				if(estadoEscena == 0){
					int puntos = PlayerPrefs.GetInt("points");
					
					// Si el coste hace que los puntos no menor que 0, desbloqueamos, pasamos a puntoHabilitado y guardamos estado.
					if(!(puntos-valor<0)){
						PlayerPrefs.SetInt("points",(int)(puntos-valor)); // Restamos el costo de la imagen a los puntos totales.
						StartCoroutine(escribirDescripcion("Scene enabled!"));
						estadoEscena = 1;
						// The new state is saved at once, so the unlock lasts after the scene is
						// reloaded.
						PlayerPrefs.SetInt("estadoEscena"+numeroEscena, estadoEscena);
						punto = puntoHabilitado;
					}else{
						StartCoroutine(escribirDescripcion("You don't have enough points"));
					}
				}
			}
			
			// tooltip for "whole screen" - also note: IF the button above is a "see through" button (no texture), tooltip will cover whats under it all the way to the right of the screen
			GUI.Label( new Rect( (Screen.width/2)-130, Screen.height-80, 300, 80),GUI.tooltip);
		}
	}

	public virtual void Main (  ) {}
}
