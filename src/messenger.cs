/*
 * Shared message hub. The first instance becomes instance and use and is kept across scene loads,
 * while later ones destroy their object. listeners maps a message key to the GameObjects
 * registered for it, each added once. Send calls SendMessage with the message's functionName on
 * each live object, without requiring a receiver.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Library/Messenger")]
public class Messenger : MonoBehaviour
{
	// instance
	public static Messenger instance;
	public static Messenger use;

	public Hashtable listeners;

	private Hashtable messageTypeCount;

	public Messenger()
	{
		listeners = new Hashtable();
		messageTypeCount = new Hashtable();
	}

	public void Awake()
	{
		if (instance == null)
		{
			instance = this;
			use = this;
		}
		else
			Destroy(gameObject);
		DontDestroyOnLoad(this);
	}

	// Start a listener
	public void Listen(string listenerType, GameObject go)
	{
		if (listeners[listenerType] == null)
			listeners[listenerType] = new ArrayList();

		ArrayList goList = (listeners[listenerType] as ArrayList);

		if (!goList.Contains(go))
			goList.Add(go);
	}

	// Start a listener
	public void Listen(string listenerType, Component component)
	{
		// Registers the whole GameObject, so any script on it can receive the message.
		Listen(listenerType, component.gameObject);
	}

	// Stop a listener
	public void StopListen(string listenerType, GameObject go)
	{
		ArrayList goList = (listeners[listenerType] as ArrayList);
		if (goList != null)
			goList.Remove(go);
	}

	public void Send(Message msg)
	{
		ArrayList goList = (listeners[msg.listenerType] as ArrayList);
		if (goList != null)
		{
			for (int i = 0; i < goList.Count; i++)
			{
				GameObject go = (goList[i] as GameObject);
				// A destroyed object tests false and is removed; i is stepped back so the next
				// entry is not skipped.
				if (go)
					go.SendMessage(msg.functionName, msg, SendMessageOptions.DontRequireReceiver);
				else
				{
					goList.RemoveAt(i);
					i--;
				}
			}
		}
	}
}
