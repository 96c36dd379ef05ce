using UnityEngine;

/// <summary>
/// Destroys its GameObject once timer seconds have passed.
/// </summary>
[System.Serializable]
public class tiempoVida : MonoBehaviour {
    public float timer = 2;
	
	// Update is called once per frame
	public virtual void Update () {
        timer -= Time.deltaTime;
        if(timer < 0){
            Destroy(gameObject);
        }
	}
}
