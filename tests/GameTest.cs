using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Example;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the example joins it; the server stand-in on a free loopback port when a test needs it.</summary>
public abstract class GameTest : IDisposable
{
	protected Game G;
	protected StudioServer Server;

	protected GameTest() => Environment.SetEnvironmentVariable("WWW_SERVER", null);

	public void Dispose()
	{
		Server?.Stop();
		Environment.SetEnvironmentVariable("WWW_SERVER", null);
	}

	protected void WithServer()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Server = new StudioServer(port);
		Server.Start();
		Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + port);
	}

	protected Game Start(string url = null) => G = new Game(url);

	/// <summary>The title scene with the kept profile objects, as a guest, no server.</summary>
	protected void Title() { Start(); G.Load("Titulo"); G.Frames(12); }

	/// <summary>Title, aircraft chosen, then the first level past its briefing.</summary>
	protected void Level(string scene = "Escena1", System.Action before = null)
	{
		Title();
		before?.Invoke();
		G.Load("seleccionAvion");
		G.Click("Select Aircraft");
		G.Load(scene);
		G.Click("Continue...");
		G.Click("Continue...");
	}

	/// <summary>Registers (unless told not to) and signs in through the game's own forms; ends in Titulo.</summary>
	protected void SignIn(string user = "bob", string pass = "pw", string email = "bob@mail.example", bool register = true)
	{
		if (Server == null) WithServer();
		Start();
		G.Frames(1);
		if (register)
		{
			G.Click("Register");
			G.Type(2, user); G.Type(3, pass); G.Type(4, pass); G.Type(5, email);
			G.Click("Register");
			G.Frames(1);
		}
		G.Type(1, user); G.Type(2, pass);
		G.Click("Login");
		G.Frames(12);
	}

	protected static T C<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	protected static string Text(string name) => C<GUIText>(name).text;
	protected static Rect Inset(string name) => C<GUITexture>(name).pixelInset;
	protected static bool Drew(string caption) => GUI.LastPass.Any(l => l.Contains("\"" + caption + "\"") || l.Contains("[" + caption + "]"));
	protected static bool Printed(string part) => Engine.Log.Any(l => l.Contains(part));
	protected static string Scene => Application.loadedLevelName;
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
	protected static Transform Nave => GameObject.Find("nave").transform;
	protected static int Count(string name) => Engine.Objects.Count(o => o.name == name);
}
