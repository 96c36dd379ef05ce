/*
 * Carries an enemy and hit amount; constructing it sends it under 'enemigoGolpe'.
 */
using UnityEngine;

[System.Serializable]
public class MessageEnemigoGolpe : Message
{
	public GameObject enemigo;
	public int golpe;

	public MessageEnemigoGolpe(GameObject enemigo, int golpe) : base("enemigoGolpe")
	{
		this.golpe = golpe;
		this.enemigo = enemigo;
		System.Console.WriteLine("clase");
		Send();
	}
}
