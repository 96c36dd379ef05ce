/*
 * Carries the plane's hit amount; constructing it sends it under 'naveGolpe'.
 */
using UnityEngine;

[System.Serializable]
public class MessageNaveGolpe : Message
{
	public GameObject edificio;
	public int golpe;

	public MessageNaveGolpe(int golpe) : base("naveGolpe")
	{
		this.golpe = golpe;
		Send();
	}
}
