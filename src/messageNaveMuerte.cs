/// <summary>
/// Empty death notice; constructing it sends it at once under 'naveMuerte'.
/// </summary>
[System.Serializable]
public class MessageNaveMuerte : Message
{
	public MessageNaveMuerte() : base("naveMuerte")
	{
		Send();
	}
}
