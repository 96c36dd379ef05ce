/*
 * Warns of nearby threats. Every tiempoSample seconds it finds the closest object carrying any
 * warningTag, shows the missile camera while that distance is under distMinima, and ranks danger
 * into nivel 0 to 3. Every frame it beeps at an interval that shrinks with distance, and it can
 * drop flares once when a threat gets very close.
 */
using UnityEngine;

[System.Serializable]
public class comportamientoDetector : MonoBehaviour {
	public float  distMinima = 100f;
	public string[] warningTag ;
	
	public float  tiempoSample = 0.3f;
	private float  tiempoSampleActual ;
	private float  tiempoAlarma ;
	
	private int nivel ;
	public float distMinActual ;
	
	public Transform flares ;
	public  bool flaresActivado ;
	private bool lanzarFlares ;
	private comportamientoCamara2 cam ;
	
	public virtual void  Awake (){
		cam = GameObject.Find("camaraMisil").GetComponent<comportamientoCamara2>();
	}
	
	public virtual void  Update (){
		tiempoSampleActual = tiempoSampleActual + Time.deltaTime;
		if ((tiempoSampleActual > tiempoSample)) {
			distMinActual = distanciaMinima();
			if ((distMinActual == 0)) {
				nivel = 0;
				if (cam.activo) {
					cam.deshabilitar();
				}
			}else {
				if ((distMinima > distMinActual)) {
					if (!cam.activo) {
						cam.habilitar();
					}
				}else {
					if ((cam.activo)) {
						cam.deshabilitar();
					}
				}
				// With distMinima 100, a distance below about 33 gives nivel 3, below about 67
				// nivel 2, and below 100 nivel 1.
				if ((distMinima / 3.0 > distMinActual)) {
					nivel = 3;
				}else {
					if ((2.0 * distMinima / 3.0 > distMinActual)) {
						nivel = 2;
					}else {
						if ((distMinima > distMinActual)) {
							nivel = 1;
						}else {
							nivel = 0;
						}
					}
				}
			}
			tiempoSampleActual = 0;
		}//timer sample
		
		var res = distMinActual / distMinima;
		if (res < 1f && res > 0f) {
			tiempoAlarma = tiempoAlarma + Time.deltaTime;
			// The beep interval equals the distance ratio: a threat 50 units away with distMinima
			// 100 beeps every half second.
			if ((tiempoAlarma > ((res)%1)*1)) {
				((AudioSource)GetComponent(typeof(AudioSource))).Play();
				tiempoAlarma = 0;
			}
			
			
			
			if ((res < 0.2 && res != 0  && flaresActivado)) {
				// Flares spawn only on the frame the ratio first drops under 0.2; the flag blocks
				// repeats until the ratio rises again.
				if (!lanzarFlares) {
					UnityEngine.Object.Instantiate (flares, transform.position, Quaternion.identity);
				}
				lanzarFlares = true;
			} else {
				lanzarFlares = false;
			}
		}
		
	}
	
	public virtual float  distanciaMinima (){
		float res = 0;
		for ( int i = 0; i < warningTag.Length; i++) {
			
			GameObject[] go = null;
			go = GameObject.FindGameObjectsWithTag(warningTag[i]) as GameObject[];
			
			var playerLocation = transform.position;
			float distancia;
			foreach (GameObject gos in go) {
				distancia = Vector3.Distance(playerLocation, gos.transform.position);
				
				// Zero marks that no distance has been found yet, so the method returns 0 when no
				// tagged objects exist.
				if (res == 0 || distancia < res) {
					res = distancia;	
				}
			}
		}
		return res;
	}
}
