/*
 * Flak shell. On spawn it plays its sound if sound is enabled and aims 70 units ahead of the
 * player's plane. Update moves it forward until its fuse runs out, then explotar damages the plane
 * by nearness and removes the shell.
 */
using UnityEngine;

[System.Serializable]
public class comportamientoAntiaereo : MonoBehaviour
{
	public float velocidad = 1;
	public float tiempoExplosion = 3.0f;
	public GameObject explosion;
	public GameObject explosionDisparo;
	public int golpe = 2000;
	private Transform miNave;
	public AudioClip sonido;
	public float distanciaMinima = 50;

	public void Awake()
	{
		miNave = GameObject.FindWithTag("Player").transform;

		if (PlayerPrefs.GetInt("sonidoActivo", 1) == 1)
			AudioSource.PlayClipAtPoint(sonido, transform.position);

		float distancia = Vector3.Distance((miNave.position + Vector3.forward * 30), transform.position);
		transform.LookAt(miNave.position + miNave.forward * 70);
		// The fuse is 85% of the travel time: for a distance of 200 at velocidad 50, it is 3.4 s.
		tiempoExplosion = (distancia * 0.85f) / velocidad;
		Instantiate(explosionDisparo, transform.position, Quaternion.identity);
	}

	public void Update()
	{
		if (tiempoExplosion > 0)
			transform.position = transform.position + transform.forward * velocidad * Time.deltaTime;
		else
			explotar();

		tiempoExplosion -= Time.deltaTime;
	}

	public void explotar()
	{
		Instantiate(explosion, transform.position, Quaternion.identity);
		if (miNave != null)
		{
			float distancia = Vector3.Distance(miNave.position, transform.position);
			// Damage falls off linearly: with distanciaMinima 50 and golpe 2000, a blast 10 away
			// deals 1600, and 50 or more away deals none.
			if (distancia < distanciaMinima)
				miNave.GetComponent<comportamientoNave>().OnDamage((distanciaMinima - distancia) * golpe / distanciaMinima);
		}
		Destroy(this.gameObject);
	}
}
