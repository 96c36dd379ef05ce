/*
 * Runs the game from text commands. The constructor resets the engine, installs Scenes.Find as the
 * scene lookup and loads "Login". Run splits each line and calls one method per command. click,
 * clickat, type and load queue their input and then run one frame. Screen, Prefs and Where build
 * text from the GUI's last pass, live GUIText and GUITexture components, player prefs and object
 * transforms.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Does the engine's part: builds the scenes, starts at "Login", and runs the game from the
	/// commands of the example (frames, click, clickat, type, axis, mouse, load, send, screen, prefs, where).
	/// </summary>
	public class Game
	{
		public Game(string url = null)
		{
			Engine.Reset();
			Engine.WebPage = url;
			Engine.FindScene = Scenes.Find;
			Engine.LoadNow("Login");
		}

		public void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
		public void Click(string caption) { GUI.QueueClick(caption); Engine.Frame(); }
		public void ClickAt(float x, float y) { GUI.QueueClickAt(x, y); Engine.Frame(); }
		public void Type(int field, string text) { GUI.QueueType(field, text); Engine.Frame(); }
		/// <summary>
		/// Sets input state without running a frame; the value takes effect only when frames or
		/// another input command runs one.
		/// </summary>
		public void Axis(string name, float value) => Input.SetAxis(name, value);
		public void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
		public void Load(string scene) { Application.LoadLevel(scene); Engine.Frame(); }

		/// <summary>SendMessage on the named object, as a web page does.</summary>
		public void Send(string obj, string method, string arg)
		{
			GameObject go = GameObject.Find(obj);
			// A missing object prints a note instead of throwing, and DontRequireReceiver lets a
			// method no script defines pass silently.
			if (go == null) Engine.Print("(no object " + obj + ")");
			else go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}

		public string Screen()
		{
			var sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
			foreach (var line in GUI.LastPass) sb.Append("  ").Append(line).Append('\n');
			foreach (var c in Scenes.Live<GUIText>()) sb.Append("  GUIText ").Append(c.name).Append(": \"").Append(c.text).Append("\"\n");
			foreach (var c in Scenes.Live<GUITexture>()) sb.Append("  GUITexture ").Append(c.name).Append(' ').Append(c.pixelInset).Append(" [").Append(c.texture?.name).Append("]\n");
			return sb.ToString().TrimEnd('\n');
		}

		public string Prefs() => string.Join("\n", PlayerPrefs.All.Select(p => "  " + p.Key + " = " + p.Value));

		public string Where(string name)
		{
			GameObject go = Scenes.Any(name);
			if (go == null) return "(no object " + name + ")";
			return name + " at " + go.transform.position + " rotation " + go.transform.eulerAngles + (go.activeInHierarchy ? " active" : " inactive");
		}

		/// <summary>Runs one command line; returns false for an unknown command.</summary>
		public bool Run(string line)
		{
			// The line splits into at most three words, so the last holds the remainder: "send
			// Player Die 5" gives ["send", "Player", "Die 5"]. rest keeps everything after the
			// command word with its spaces, so "click Start Game" clicks "Start Game".
			string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			// Invariant culture makes "1.5" parse the same on any system locale.
			float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
			switch (w[0])
			{
				case "frames": Frames(int.Parse(w[1])); break;
				case "click": Click(rest); break;
				case "clickat": ClickAt(F(1), F(2)); break;
				case "type": Type(int.Parse(w[1]), w.Length > 2 ? w[2] : ""); break;
				case "axis": Axis(w[1], F(2)); break;
				case "mouse": Mouse(F(1), F(2)); break;
				case "load": Load(rest); break;
				// The third word splits at its first space: "Die 5" gives method "Die" and
				// argument "5", and "Die" alone passes a null argument.
				case "send": Send(w[1], w[2].Split(' ')[0], w[2].Contains(' ') ? w[2].Substring(w[2].IndexOf(' ') + 1) : null); break;
				case "screen": Console.WriteLine(Screen()); break;
				case "prefs": Console.WriteLine(Prefs()); break;
				case "where": Console.WriteLine(Where(rest)); break;
				default: Console.WriteLine("unknown command: " + w[0]); return false;
			}
			return true;
		}
	}
}
