using System;
using UnityEngine;

[Serializable]
#pragma warning disable 0168
#pragma warning disable 0219
public class comportamientoMapa : MonoBehaviour{

	private float incrementoX;
	private float x_inicial;
	private float y_inicial;
	private float ancho_inicial;
	private float alto_inicial;
	internal float trasladaX;
	internal float trasladaY;
	public GUIText textoPoints;
	
	public comportamientoMapa() {
	}

	/**
	* Guardamos los datos iniciales del mapa.
	*/
	public virtual void Awake (  ) 
	{
		// The initial inset is in 600x450 layout pixels; OnGUI rescales it every frame from these
		// values.
		x_inicial = guiTexture.pixelInset.x;
		y_inicial = guiTexture.pixelInset.y;
		ancho_inicial = guiTexture.pixelInset.width;
		alto_inicial = guiTexture.pixelInset.height;
		int volumenCamara = PlayerPrefs.GetInt("sonidoActivo",1);
		
		if(volumenCamara==1){
			((AudioSource)(Camera.main.GetComponent(typeof(AudioSource)))).enabled = true;
		}
	}

	/**
	* Desplazamos mapa.
	*/
	public virtual void OnGUI (  ) 
	{
		// Optimizamos pixeles.
		float coeficienteAnchoX = Screen.width / 600f;
		float coeficienteAltoY = Screen.height / 450f;

		float anchoEscalado = ancho_inicial*coeficienteAnchoX;
		
		var  pix = guiTexture.pixelInset;
		pix.width = anchoEscalado;
		guiTexture.pixelInset = pix;
		
		float altoEscalado = alto_inicial*coeficienteAltoY;
		
		var  pix1 = guiTexture.pixelInset;
		pix1.height = altoEscalado;
		guiTexture.pixelInset = pix1;
		
		// Translation is added before scaling, so trasladaX is in layout pixels, not screen
		// pixels.
		float posXNew = (x_inicial + trasladaX)*coeficienteAnchoX;
		
		var  pix2 = guiTexture.pixelInset;
		pix2.x = posXNew;
		guiTexture.pixelInset = pix2;
		float posY = (y_inicial + trasladaY)*coeficienteAltoY;
		
		var  pix3 = guiTexture.pixelInset;
		pix3.y = posY;
		guiTexture.pixelInset = pix3;
		
		// Si el cursor esta muy pegado a uno de los extremos despazamos le mapa hacia un lado o el otro..
		if(Input.mousePosition.x<50){
			// Within 50 pixels of an edge the speed grows with depth, 0.01 per pixel: a cursor at
			// x=0 gives +0.5 per GUI call, scrolling the map right.
			incrementoX = -(Input.mousePosition.x-50)*0.01f;
		}else if(Input.mousePosition.x>(Screen.width - 50)){
			incrementoX = -(Input.mousePosition.x-(Screen.width -50))*0.01f;
		}else{
			incrementoX = 0;
		}
		
		// Si no se sale por la derecha, desplazamos a la derecha..
		if(!(Mathf.Abs(guiTexture.pixelInset.x)-Screen.width/2>=guiTexture.pixelInset.width - Screen.width)){
			
			if(incrementoX<0){
				trasladaX += incrementoX;
			}
		}

		// Si no se sale por la izquierda, desplazamos a la izquierda.
		if(!(guiTexture.pixelInset.x>=(0-Screen.width)/2)){
			if(incrementoX>0){
				trasladaX += incrementoX;
			}
		}
		
		textoPoints.guiText.text = "You have " + (PlayerPrefs.GetInt("points",0)).ToString() + " points.";
	}

	public virtual void Main (  ) {}
}
