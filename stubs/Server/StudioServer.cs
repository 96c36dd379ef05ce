// Stand-in for the studio's web server (accounts and game data): it keeps everything in memory and
// answers the game's requests over HTTP on 127.0.0.1. Each answer is worked out from the line of the
// game that reads it. Gold is billing: every account starts with none and no request adds any; only
// a test's own call to SetGold can.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace Server
{
	public class StudioServer
	{
		class Usuario
		{
			public int id, puntaje, nivel, experiencia, oro, puntos;
			public string user, pass, nombre, email, parametros;
			public readonly List<int> logros = new List<int>(), items = new List<int>();
			public string Perfil() => id + "|" + nombre + "|" + puntaje + "|" + nivel + "|" + experiencia + "|" + oro;
		}

		/// <summary>Items for sale: id and price in gold.</summary>
		static readonly Dictionary<int, int> precios = new Dictionary<int, int> { { 1, 50 }, { 2, 100 }, { 3, 200 } };
		/// <summary>Each level takes this much experience.</summary>
		const int ExperienciaPorNivel = 100;
		static readonly byte[] imagen = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		readonly List<Usuario> usuarios = new List<Usuario>();
		readonly Dictionary<string, Usuario> sesiones = new Dictionary<string, Usuario>();
		public readonly List<string> Logs = new List<string>();
		readonly HttpListener listener = new HttpListener();
		public int Port { get; }

		public StudioServer(int port)
		{
			Port = port;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public static void Main(string[] args)
		{
			var server = new StudioServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
			server.Start();
			Console.WriteLine("Studio server stand-in on http://127.0.0.1:" + server.Port);
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}

		public void Start()
		{
			listener.Start();
			new System.Threading.Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
					lock (usuarios) Answer(ctx);
				}
			}) { IsBackground = true }.Start();
		}

		public void Stop() => listener.Close();

		/// <summary>Billing: only a test's own call sets an account's gold.</summary>
		public void SetGold(string user, int gold) { lock (usuarios) usuarios.First(u => u.user == user).oro = gold; }

		void Answer(HttpListenerContext ctx)
		{
			var req = ctx.Request;
			var q = HttpUtility.ParseQueryString(req.Url.Query);
			if (req.HasEntityBody)
				using (var r = new System.IO.StreamReader(req.InputStream))
				{
					var form = HttpUtility.ParseQueryString(r.ReadToEnd());
					foreach (string k in form) q[k] = form[k];
				}
			string path = req.Url.AbsolutePath;
			byte[] body;
			if (path.Contains("/sponsors/"))
			{
				ctx.Response.ContentType = "image/png";
				body = imagen;
			}
			else
			{
				string text = path.EndsWith("/obtenerVariables.php") ? Sesion(req)?.Perfil() ?? "-1"
					: path.EndsWith("/login.php") ? Login(q, ctx.Response)
					: path.EndsWith("/register.php") ? Registrar(q)
					: path.EndsWith("/operacionesJuegoWar.php") ? Parametros(q)
					: path.EndsWith("/operacionesJuego.php") ? Operacion(q) : null;
				if (text == null) { ctx.Response.StatusCode = 404; text = "not found"; }
				body = Encoding.UTF8.GetBytes(text);
			}
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		Usuario Sesion(HttpListenerRequest req) => req.Cookies["sesion"] is Cookie c && sesiones.TryGetValue(c.Value, out var u) ? u : null;
		Usuario PorId(string id) => usuarios.FirstOrDefault(u => u.id.ToString() == id);

		string Login(System.Collections.Specialized.NameValueCollection q, HttpListenerResponse resp)
		{
			Usuario u = usuarios.FirstOrDefault(x => x.user == q["username"] && x.pass == q["password"]);
			if (u == null) return "-1";
			string token = Guid.NewGuid().ToString("N");
			sesiones[token] = u;
			resp.AppendCookie(new Cookie("sesion", token, "/"));
			return u.Perfil();
		}

		string Registrar(System.Collections.Specialized.NameValueCollection q)
		{
			if (usuarios.Any(u => u.user == q["username"])) return "-1";
			if (usuarios.Any(u => u.email == q["email"])) return "-3";
			var nuevo = new Usuario { id = usuarios.Count + 1, user = q["username"], pass = q["password"], nombre = q["name"], email = q["email"] };
			if (string.IsNullOrEmpty(nuevo.nombre)) nuevo.nombre = nuevo.user;
			usuarios.Add(nuevo);
			return nuevo.id.ToString();
		}

		/// <summary>operacion 0 gives the 32 stored fields in the order the game reads them; 1 stores them.</summary>
		string Parametros(System.Collections.Specialized.NameValueCollection q)
		{
			Usuario u = PorId(q["idUsuario"]);
			if (u == null) return "-1";
			if (q["operacion"] == "0") return u.parametros ?? "-1";
			var campos = new List<string> { q["misAmmo"] };
			for (int i = 1; i <= 4; i++)
				foreach (string s in new[] { "att", "def", "ene", "spe", "mac", "mis" }) campos.Add(q["a" + i + s]);
			for (int i = 1; i <= 7; i++) campos.Add(q["acc" + i]);
			u.parametros = string.Join("|", campos);
			return "1";
		}

		static string Lista(IEnumerable<object> items) => string.Concat(items.Select(i => i + "|"));

		string Operacion(System.Collections.Specialized.NameValueCollection q)
		{
			string op = q["operacion"];
			if (op == "0") return Lista(usuarios.OrderByDescending(x => x.puntaje).SelectMany(x => new object[] { x.nombre, x.puntaje }));
			if (op == "9") return Lista(precios.SelectMany(p => new object[] { p.Key, p.Value }));
			if (op == "4") { Logs.Add(q["mensaje"]); return "1"; }
			Usuario u = PorId(q["idUsuario"]);
			if (u == null) return "-1";
			switch (op)
			{
				case "1": u.puntaje = Math.Max(u.puntaje, int.Parse(q["puntaje"])); return "1";
				case "2": if (!u.logros.Contains(int.Parse(q["idLogro"]))) u.logros.Add(int.Parse(q["idLogro"])); return "1";
				case "3": return Lista(u.logros.Cast<object>());
				case "5": case "13": return "1";
				case "6":
					int antes = u.nivel;
					u.experiencia += int.Parse(q["exp"]);
					u.nivel = u.experiencia / ExperienciaPorNivel;
					return u.nivel > antes ? u.nivel.ToString() : "-1";
				case "7": return Lista(u.items.Cast<object>());
				case "8":
					int item = int.Parse(q["idItem"]);
					if (!precios.TryGetValue(item, out int precio)) return "-1";
					if (u.items.Contains(item)) return "-2";
					if (u.oro < precio) return "-1";
					u.oro -= precio;
					u.items.Add(item);
					return u.oro.ToString();
				case "10":
					int oro = int.Parse(q["precio"]);
					if (oro < 0 || u.oro < oro) return "-1";
					u.oro -= oro;
					u.puntos += int.Parse(q["puntos"]);
					return u.oro.ToString();
				case "11": return u.puntos.ToString();
				case "12": u.puntos = int.Parse(q["puntos"]); return "1";
			}
			return "-1";
		}
	}
}
