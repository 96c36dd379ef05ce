// Stand-in for the engine's immediate-mode GUI and its screen elements (GUIText, GUITexture).
// Each OnGUI pass is recorded as lines for the example to print; a click or typed text queued by
// the example acts on the next pass.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static string tooltip = "";
		static List<string> pass = new List<string>();
		/// <summary>What the last OnGUI pass drew, a line a control.</summary>
		public static List<string> LastPass { get; private set; } = new List<string>();
		static string clickCaption;
		static Vector2? clickPoint;
		static int typeIndex, fields;
		static string typeText;

		/// <summary>The next pass: the button or toggle with this caption (text, GUIContent text or texture name, trailing spaces aside) is clicked.</summary>
		public static void QueueClick(string caption) => clickCaption = caption;
		/// <summary>The next pass: a click at GUI coordinates (y down from the top).</summary>
		public static void QueueClickAt(float x, float y) => clickPoint = new Vector2(x, y);
		/// <summary>The next pass: the Nth text or password field drawn (from 1) gets the text.</summary>
		public static void QueueType(int n, string text) { typeIndex = n; typeText = text; }

		internal static void Clear() { LastPass = new List<string>(); pass = new List<string>(); clickCaption = null; clickPoint = null; typeText = null; }
		internal static void BeginPass() { pass = new List<string>(); fields = 0; }
		internal static void EndPass()
		{
			LastPass = pass;
			if (clickCaption != null || clickPoint != null) Engine.Print("(nothing to click: " + (clickCaption ?? clickPoint.ToString()) + ")");
			if (typeText != null) Engine.Print("(no field " + typeIndex + ")");
			clickCaption = null; clickPoint = null; typeText = null;
		}

		static bool Control(string kind, Rect r, string caption, string tip)
		{
			pass.Add(kind + " " + r + " \"" + caption + "\"");
			var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (tip != null && r.Contains(mouse)) tooltip = tip;
			if (clickCaption != null && clickCaption == caption?.TrimEnd()) { clickCaption = null; return true; }
			if (clickPoint is Vector2 p && r.Contains(p)) { clickPoint = null; return true; }
			return false;
		}

		public static void Label(Rect r, string text) => pass.Add("Label " + r + " \"" + text + "\"");
		public static void Box(Rect r, Texture image) => pass.Add("Box " + r + " [" + image?.name + "]");
		public static void Box(Rect r, Texture image, GUIStyle style) => Box(r, image);
		public static void DrawTexture(Rect r, Texture image) => pass.Add("DrawTexture " + r + " [" + image?.name + "]");
		public static bool Button(Rect r, string text) => Control("Button", r, text, null);
		public static bool Button(Rect r, Texture image) => Control("Button", r, image?.name, null);
		public static bool Button(Rect r, GUIContent content) => Control("Button", r, content.text ?? content.image?.name, content.tooltip);
		public static bool Toggle(Rect r, bool value, string text) => Control("Toggle(" + (value ? "on" : "off") + ")", r, text, null) ? !value : value;

		public static string TextField(Rect r, string text, int maxLength) => Field("TextField", r, text, maxLength, null);
		public static string PasswordField(Rect r, string text, char mask, int maxLength) => Field("PasswordField", r, text, maxLength, mask);

		static string Field(string kind, Rect r, string text, int maxLength, char? mask)
		{
			fields++;
			if (typeText != null && typeIndex == fields)
			{
				text = typeText.Length > maxLength ? typeText.Substring(0, maxLength) : typeText;
				typeText = null;
			}
			pass.Add(kind + " " + fields + " " + r + " \"" + (mask is char m ? new string(m, text.Length) : text) + "\"");
			return text;
		}
	}

	public enum EventType { Repaint }

	/// <summary>The event that an OnGUI call handles: the stand-in's one pass a frame takes the queued
	/// input and draws, so it is always a repaint.</summary>
	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type => EventType.Repaint;
	}

	public class GUIContent
	{
		public string text, tooltip;
		public Texture image;
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
	}

	public class GUIStyle
	{
		public static GUIStyle none => new GUIStyle();
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
	}
}
