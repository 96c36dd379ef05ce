/// <summary>
/// Carries the sound on/off state; constructing it sends it under 'juegoSonido'.
/// </summary>
[System.Serializable]
public class MessageJuegoSonido : Message
{
	public bool activo;

	public MessageJuegoSonido(bool activo) : base("juegoSonido")
	{
		this.activo = activo;
		Send();
	}
}
