// Stand-in for the engine's built-in components and assets the scripts touch: Camera, Collider,
// AudioSource, Light, ParticleEmitter, Renderer, Material, Texture, network ids, and WWW/WWWForm
// (real HTTP). Also plain stand-ins of the two Standard Assets scripts looked up by name,
// BlurEffect and Water. Audio, lights, particles and materials hold their values and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>A plain perspective projection with a 60 degree vertical field; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float depth = Math.Abs(l.z) < 1e-4f ? 1e-4f : l.z;
			float f = Screen.height / 2f / (float)Math.Tan(30 * Mathf.Deg2Rad);
			return new Vector3(Screen.width / 2f + l.x / depth * f, Screen.height / 2f + l.y / depth * f, l.z);
		}
	}

	/// <summary>An axis-aligned box of this size around its object (scaled with it).</summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public int plays;
		/// <summary>The clip last played at a point.</summary>
		public static AudioClip lastClip;
		public void Play() => plays++;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => lastClip = clip;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public Material material => materials[0];
	}

	public class Material : Object
	{
		public Color color;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	/// <summary>A blank placeholder with a name and a size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public struct NetworkViewID { }
	public struct NetworkPlayer { }

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
		public void AddField(string name, int value) => AddField(name, value.ToString());
	}

	/// <summary>Real HTTP: a GET, or a form POST when a form is given; cookies kept between requests.
	/// The environment variable WWW_SERVER sends every request to that address, keeping path and query.</summary>
	public class WWW
	{
		static HttpClient client;
		readonly string url;
		byte[] bytes = new byte[0];
		public string text = "";
		public string error;
		public bool isDone = true;

		static WWW() => NewSession();
		internal static void NewSession() =>
			client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromSeconds(10) };

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string server = Environment.GetEnvironmentVariable("WWW_SERVER");
			string target = string.IsNullOrEmpty(server) ? url : server.TrimEnd('/') + new Uri(url).PathAndQuery;
			try
			{
				var response = form == null ? client.GetAsync(target).Result : client.PostAsync(target, new FormUrlEncodedContent(form.fields)).Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (response.IsSuccessStatusCode) text = Encoding.UTF8.GetString(bytes);
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}

		/// <summary>A texture from the downloaded bytes, named after the file; a PNG gives its size.</summary>
		public Texture2D texture
		{
			get
			{
				bool png = bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
				int Read(int at) => (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];
				return new Texture2D(png ? Read(16) : 0, png ? Read(20) : 0) { name = System.IO.Path.GetFileName(new Uri(url).AbsolutePath) };
			}
		}
	}

	/// <summary>Stand-in of the Standard Assets image effect; only enabled is used.</summary>
	public class BlurEffect : MonoBehaviour { }

	/// <summary>Stand-in of the Standard Assets water; only enabled is used.</summary>
	public class Water : MonoBehaviour { }
}
