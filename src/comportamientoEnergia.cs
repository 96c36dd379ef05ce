/*
 * Holds a unit's energy. OnDamage subtracts hits, and once energy reaches zero or below, Update
 * spawns fire and explosion effects if they are set, may drop an item, and destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class comportamientoEnergia : MonoBehaviour {
	public int energia = 1200;
	public int points ;
	
	public GameObject explosion ;
	public Transform item ;
	public Transform fuego ;
	
	public float  probItem = 0.5f;
	
	public virtual void  Update (){
		if ((energia <= 0)) {
			if ((fuego != null)) {
				UnityEngine.Object.Instantiate (fuego, transform.position, Quaternion.identity);
			}
			if ((explosion != null)) {
				UnityEngine.Object.Instantiate (explosion, transform.position, Quaternion.identity);
			}
			if ((item != null)) {
				// With probItem 0.5, about half of destroyed units drop the item, spawned 15 units
				// above.
				if (Random.Range(0f,1f)< probItem) {
					UnityEngine.Object.Instantiate (item, transform.position  + 15.0f* transform.up, Quaternion.identity);
				}
			}
			UnityEngine.Object.Destroy (gameObject);
		}
	}
	
	public virtual void  OnDamage ( int golpe   ){
		energia = energia - golpe;
	}
}
