/// <summary>
/// Carries the requested pause state; constructing it sends it under 'juegoPausa'.
/// </summary>
[System.Serializable]
public class MessageJuegoPausa : Message
{
	public bool pausa;

	public MessageJuegoPausa(bool pausa) : base("juegoPausa")
	{
		this.pausa = pausa;
		Send();
	}
}
