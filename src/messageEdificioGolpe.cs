/*
 * Carries a building and hit amount; constructing it sends it under 'edificioGolpe'.
 */
using UnityEngine;

[System.Serializable]
public class MessageEdificioGolpe : Message
{
	public GameObject edificio;
	public int golpe;

	public MessageEdificioGolpe(GameObject edificio, int golpe) : base("edificioGolpe")
	{
		this.golpe = golpe;
		this.edificio = edificio;
		Send();
	}
}
