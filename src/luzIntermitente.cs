/*
 * Makes the attached light pulse by easing its intensity toward 0 and then back to the value read
 * in Awake, changing direction near each end because Lerp only approaches its target.
 */
using UnityEngine;


[System.Serializable]
public class luzIntermitente : MonoBehaviour {
	public float smooth = 0.1f;
	private float intensidadInicial;
	private bool encendido = true;
	// Use this for initialization
    public virtual void Awake () {
		intensidadInicial = gameObject.light.intensity;
	}
	
	// Update is called once per frame
    public virtual void Update () {
		if(encendido){
			// With smooth 0.1 and a start of 1, intensity goes 0.9, 0.81, and so on, and first
			// falls to 0.1 or below on frame 22, at 0.0985.
			gameObject.light.intensity = Mathf.Lerp ( gameObject.light.intensity, 0, smooth);
			if(gameObject.light.intensity<=0.1f){
				encendido = false;
			}
		}
		else{
			gameObject.light.intensity = Mathf.Lerp ( gameObject.light.intensity, intensidadInicial, smooth);
			if(gameObject.light.intensity>=intensidadInicial-0.1f){
				encendido = true;
			}
		}	
	}
}
