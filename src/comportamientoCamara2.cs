/*
 * Positions a camera in LateUpdate relative to the look transform, as a cockpit view, a chase view
 * or, with misil set, a small inset view that comportamientoDetector shows and hides through
 * habilitar and deshabilitar. It registers with Messenger for pause and sound messages, which
 * freeze the camera, toggle a blur effect and mute its AudioSource. With no target in chase mode,
 * any key advances a focus index that picks among Player-tagged objects once five seconds have
 * passed since the level loaded.
 */
using UnityEngine;

[System.Serializable]
public class comportamientoCamara2 : MonoBehaviour {
	public Transform  look ;
	public  bool camaraDentro ;
	public  bool misil;
	internal bool activo;
	private int foco;
	
	public bool activa = true;
	public bool pausa;
	
	private bool sonidoActivo = true;
	
	public virtual void  _JuegoSonido ( MessageJuegoSonido msg   ){
		sonidoActivo = msg.activo;
		AudioSource sonido = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
		
		if ((sonido != null)) {
			sonido.enabled = sonidoActivo;
		}
	}
	
	public virtual void  Start (){
		Messenger.instance.Listen ("juegoPausa", this);
		Messenger.instance.Listen ("juegoSonido", this);
	}
	
	public virtual void  _JuegoPausa ( MessageJuegoPausa msg   ){
		pausa = msg.pausa;
		((Behaviour)gameObject.GetComponent("BlurEffect")).enabled = pausa;
	}
	
	public virtual void  Awake (){
		if (misil) {
			deshabilitar();
		}
	}
	
	public virtual void  OnGUI (){
	}
	
	public virtual void  LateUpdate (){
		if ((activa && !pausa)) {
			
			if (!misil) {
				if ((camaraDentro )) {
					// Renders every layer except layer 8 from inside; the chase view adds layer 8
					// back.
					camera.cullingMask = -1 &~ (1 << 8);
					if ((look != null )) {
						transform.LookAt (look.position + 8.0f * transform.forward);
						// Each frame closes 6 times deltaTime of the gap, about 10% at 60 frames
						// per second, so the camera trails smoothly.
						transform.position = Vector3.Lerp (transform.position, look.position + 12.0f * transform.forward + .05f * transform.up, Time.deltaTime * 6f);
						transform.rotation = look.rotation;
					}
				}else {
					camera.cullingMask |= 1 << 8;
					
					if ((look != null )) {
						transform.LookAt (look.position + transform.forward  + transform.up );
						transform.position = Vector3.Lerp (transform.position, -15.0f *transform.forward + .05f * transform.up + look.position + transform.up, Time.deltaTime*6);
					}else {
						
						if (Input.anyKey) foco = foco + 1;
						
						if (Time.timeSinceLevelLoad > 5 ) {
							SetTarget(seleccionarFoco());
						}
					
						
					}
				}
				if (Input.GetButtonUp ("Interior")) {
					camaraDentro = !camaraDentro;
					foreach (GUITexture cabeza in GameObject.Find("pantalla").GetComponentsInChildren(typeof(GUITexture))) {
						cabeza.enabled = camaraDentro;
					}
					// With no target yet, the outside view waits for the focus choice to place it.
					if (!camaraDentro && look != null) {
						transform.position = -1.0f * transform.forward + 0.05f * transform.up + look.position;
					}
				}
			}else {
				
				if ((look != null  )) {
					transform.LookAt (look.position + transform.forward);
					transform.position = -5.0f * transform.forward + .05f * transform.up + look.position;
					// The missile view is placed 5 units back and then flipped, so it faces away
					// from the point it aimed at.
					transform.forward = -transform.forward;
				}
			}
		}
	}

	public virtual Transform  seleccionarFoco (){
		Transform res = null;
		GameObject[] jugadores = GameObject.FindGameObjectsWithTag("Player");
		int nJugadores = (jugadores != null)?jugadores.Length:0;

		if (nJugadores > 0) {
			// An out-of-range focus wraps to the first player: with two players, focus 2 becomes
			// 0.
			if (foco >= nJugadores) foco = 0; 
			res = jugadores[foco].transform;
		}
		return res;
	}
	
	public virtual void  habilitar (){
		activo = true;
		// Shows the view in a window 40% of the screen wide and tall, 3.5% above the bottom-left
		// corner; the zero rect in deshabilitar hides it.
		camera.rect = new Rect(0f,0.035f,0.4f,0.4f);
	}
	
	public virtual void  deshabilitar (){
		activo = false;
		camera.rect = new Rect(0f,0f,0f,0f);
	}
	
	public virtual void  SetTarget ( Transform t   ){
		look = t;
	}

}
