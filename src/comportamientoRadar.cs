using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
#pragma warning disable 0168
#pragma warning disable 0219
public class comportamientoRadar : MonoBehaviour{

	public Texture radarBG; // Imagen de fondo
	public Transform centerObject; // Objeto principal
	
	public float mapScale; // Escala del mapa.
	
	public Vector2 mapCenter; // Posicion del mapa para una resolucion de 600x450.
	public Vector2 mapCenterReal; // Posicion del mapa en coordenadas absolutas.
	
	public int radarSize; // Tamaño del radar
	
	public float distMin; // Distancia mínima
	
	// Tags que identifican a los enemigos.
	public String[] detectedTags;
	
	// Imagenes que representan los tags.
	public Texture[] puntosTags;
	
	/// <summary>
	/// Field initialisers live in the constructor; values set in the Inspector override them after
	/// construction.
	/// </summary>
	public comportamientoRadar() {
		mapScale = 0.3f;
		mapCenter = new Vector2(50,50);
		mapCenterReal = new Vector2(50,50);
		distMin = 200;
	}

	/**
	 * Ajusta las coordenadas del radar.
	 */
	public virtual void Awake (  ) 
	{
		fixCoordinates();
	}
	
	/**
	 * Ajusta las coordenadas del radar en funcion de la resolucion
	 */
	public virtual void fixCoordinates (  ) 
	{
		// Dependiendo de la resolucion, la imagen de fondo varia, pues esta fue creada para una resolucion de 600x450.
		float coeficienteAnchoX = Screen.width/600f;
		float coeficienteAltoY = Screen.height/450f;
		
		int sig = 1;
		
		// A negative mapCenter flips the shift so the radar grows outward from that edge instead
		// of inward.
		if(!(mapCenter.x>=0)){
			sig = -1;
		}
		
		// Scales the 600x450 layout position and shifts it by half the growth of the radar, pushed
		// away from the origin by the sign. For example, width 1200 gives a factor of 2, so x=50
		// and radarSize=100 yield 100+50=150.
		mapCenterReal.x = (mapCenter.x * coeficienteAnchoX) + sig * (radarSize * coeficienteAnchoX - radarSize)/2;
		
		int sig2 = 1;
		
		if(!(mapCenter.y>=0)){
			sig2 = -1;
		}
		
		mapCenterReal.y = (mapCenter.y * coeficienteAltoY) + sig2 *(radarSize * coeficienteAltoY - radarSize)/2;
	}

	/**
	 * Se encarga de dibujar el fondo del radar y anyadir los puntos que representan a los tags detectados.
	 */
	public virtual void OnGUI (  ) 
	{
		// Siempre ajustamos dependiendo del tamanyo de la resolucion.
		fixCoordinates();
		
		// Comprobamos si existe el objeto que hara de "player".
		if (centerObject!=null){
			
			// Calculamos la posicion del centro.
			var radarCenterX = centerObject.transform.position.x * mapScale;
			var radarCenterY = centerObject.transform.position.z * mapScale;
			
			// Recalculamos la posicion del centro.
			radarCenterX = centerObject.transform.position.x * mapScale;
			radarCenterY = centerObject.transform.position.z * mapScale;
			
			// Dibujamos imagen de fondo.
			GUI.DrawTexture (new Rect (mapCenterReal.x - radarSize/2, mapCenterReal.y - radarSize/2, radarSize, radarSize), radarBG);
			
			// Dibujamos los puntos de los enemigos.
			DrawBlipsForEnemies();
	
		}
	}

	public virtual void drawBlip ( object go , object aTexture ) 
	{
		// Posicion central.
		var miPos = centerObject.position;
		
		// Posicion target a evaluar.
		var goPos = ((GameObject)go).transform.position;
		
		// Distancia entre Target y Yo.
		var diffdist = Vector2.Distance(new Vector2(miPos.x, miPos.z),new Vector2(goPos.x,goPos.z));
		
		// Calculo de diferencias de puntos X y Z entre target y propio.
		float difx = (miPos.x) - goPos.x;
		float diffz = (miPos.z) - goPos.z ;
		
		// The -270 offset and the craft's yaw turn the world
		// bearing into one relative to the heading, so the blip rotates with the player.
		float deltax = Mathf.Atan2(difx, diffz) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;              
		var pointX = diffdist * Mathf.Cos(deltax * Mathf.Deg2Rad);
		var pointZ = diffdist * Mathf.Sin(deltax * Mathf.Deg2Rad);
		
		// Escalamos las coordenadas generadas.
		pointX *= mapScale;
		pointZ *= mapScale;
		
		// Si la distancia no supera distMin, dibujamos punto que representa a ese target.
		if(!(diffdist>distMin)){
			// Blips are 2x2 pixels placed at the scaled offset from mapCenterReal; targets beyond
			// distMin (200 by default) are left out.
			GUI.DrawTexture (new Rect (mapCenterReal.x + pointX, mapCenterReal.y + pointZ, 2, 2), (Texture)aTexture);
		}
		
	}

	/**
	 * Recorre los tags detectados y dibuja un punto por cada objeto encontrado.
	 */
	public virtual void DrawBlipsForEnemies (  ) 
	{
		int i = 0;
		
		// Recorremos los blip y dibujamos cada uno de ellos.
		while (i<detectedTags.Length){
			GameObject[] goArray = null;
			// puntosTags[i] is the blip texture for detectedTags[i], so both arrays must have the
			// same length and order.
			goArray = GameObject.FindGameObjectsWithTag(detectedTags[i]);
			
 			foreach (GameObject go in goArray){
                                drawBlip(go, puntosTags[i]);
			}
			
			i++;
		}
		
	}

	public virtual void Main (  ) {}
}
