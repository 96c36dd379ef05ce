/// <summary>
/// Empty level-cleared notice; constructing it sends it under 'nivelPasado'.
/// </summary>
[System.Serializable]
public class MessageNivelPasado : Message
{
	public MessageNivelPasado() : base("nivelPasado")
	{
		Send();
	}
}
