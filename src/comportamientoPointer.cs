using System;
using UnityEngine;

[Serializable]
#pragma warning disable 0168
#pragma warning disable 0219
public class comportamientoPointer : MonoBehaviour{

	public Transform[] targets; // Todos los objetos de tipo "target" de la escena.
	private int targetActual; // indice del target a seguir.
	
	/**
	* Constructor.
	*/
	public comportamientoPointer() {}

	/**
	* Actualizacion de la rotacion del objeto durante cada frame.
	*/
	public virtual void Update (  ) 
	{			
		// Si hay target, actualizamos indice y rotamos el objeto hacia el target, si no, borramos el pointer de la escena.
		if(hayTargets()){
				actualizarTarget();
				// targetActual is always a live entry here, because actualizarTarget runs on the
				// same frame as the null check.
				transform.LookAt(targets[targetActual]);		
		}else{
			// No hay targets, el pointer no tiene razon de ser.
			Destroy(gameObject);
		}
	}

	/**
	 * Actualizar target mas cercano.
	 */
	public virtual void actualizarTarget (  )
	{
		// min is only meaningful once a non-null target is found; Update calls this after
		// hayTargets, so at least one exists.
		float min = 0;
		int i = 0;
		
		// Inicializamos el flotante que contendra la distancia al gameobject mas cercano con el primer target de la escena.
		while (i<targets.Length){
			if(targets[i]!=null){
				min = Vector3.Distance(transform.position,targets[i].position);
				targetActual = i;
				break;
			}
			
			i++;
		}
		
		// recorremos la array de targets y comprobamos cual es estadisticamente el mas cercano, si el actual es mas cercano, establecemos que es el target actual.
		i = 0;
		
		// The first pass seeds min with the first non-null target, so this pass only replaces it
		// when strictly closer; on a tie the lower index is kept.
		while (i<targets.Length){
			if(targets[i]!=null){
				// Obtenemos la distancia actual.
				var dist = Vector3.Distance(transform.position,targets[i].position);
				
				// Si no es mas grande...
				if(!(dist>=min)){
					// Se convierte en el mas cercano.
					min = dist;
					targetActual = i;
				}
			}
			
			i++;
		}
		
		
	}

	/**
	 * Comprueba si hay adversarios detectados.
	 */
	public virtual bool hayTargets (  ) 
	{
		int i = 0;
		
		// Recorremos la array de targets hasta que encontramos un objeto que no sea nulo, en este caso, hay targets.
		while (i<targets.Length){
			// Destroyed targets read as null, so one live entry is enough; an empty array returns
			// false and Update destroys the pointer.
			if(targets[i]!=null){
				return true;
			}
			
			i++;
		}
		
		// No se han encontrado targets.
		return false;
	}

	public virtual void Main (  ) {}
}
