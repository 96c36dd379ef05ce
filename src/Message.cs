using UnityEngine;

/*
 * Base class for messages sent to other scripts.
 * Creating a message hands it to the Messenger instance, if there is one.
 */

[System.Serializable]
public class Message {
	public string listenerType;
	public string functionName;

	/// <summary>
	/// Derives the handler name from the runtime type name, so a subclass named with a 7-character
	/// prefix, for example "MessageFoo", becomes "_Foo". Each subclass constructor sends the
	/// message once its own fields are set.
	/// </summary>
	public Message(string type) {
		listenerType = type;

		// drop the first 7 characters of the type name to build the function name
		functionName = "_" + this.GetType().ToString().Substring(7);
	}

	// newly created messages are sent through the messenger
	protected void Send() {
		if(Messenger.instance) Messenger.instance.Send(this);
	}
}
