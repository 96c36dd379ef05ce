/*
 * Builds each scene in code: Find maps a scene name to a builder method, which creates the
 * objects, components and inspector values that the scene's scripts look up. Every builder starts
 * with Bus(), then uses Obj, Add, Tex, Mat, Text and Hud to create objects and fill component
 * fields through callbacks as each component is attached. Objects meant to outlive a scene are
 * guarded with Once, which checks by name whether one already exists. Escena, used for every name
 * starting with "Escena", makes its prefabs first and then the HUD, ship, cameras, targets,
 * enemies and level controller. Live and Any let Game read objects back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The scenes, built in code: only the objects and inspector values that the scripts look up.
	/// Art is a named blank placeholder.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Exact names are matched first; for example "Titulo" gives Titulo and "mapa" gives Mapa,
		/// while an unknown name falls through to the prefix test below.
		/// </summary>
		public static Action Find(string name)
		{
			switch (name)
			{
				case "Login": return Login;
				case "Titulo": return Titulo;
				// The story scenes share one builder and differ only in the scene they lead to:
				// "historia" goes to seleccionPersonaje, "historia1" to "historia3" go to
				// seleccionAvion, and "FinJuego" goes to creditos.
				case "historia": return () => Historia("seleccionPersonaje");
				case "historia1": case "historia2": case "historia3": return () => Historia("seleccionAvion");
				case "FinJuego": return () => Historia("creditos");
				case "seleccionPersonaje": return SeleccionPersonaje;
				case "seleccionAvion": return SeleccionAvion;
				case "mapa": return Mapa;
				case "Resumen": return Resumen;
				case "creditos": return Creditos;
				case "mostrarLogros": return MostrarLogros;
				case "comportamientoMenu2": return Menu2;
				case "pasarEscena": return PasarEscena;
				case "prueba": return Prueba;
			}
			// Any name starting with "Escena", such as the six mission names the map builds, gets
			// the same gameplay layout; anything else gives null.
			return name.StartsWith("Escena") ? Escena : null;
		}

		/// <summary>
		/// Only enabled components on objects active in the hierarchy are returned, and ToList
		/// fixes the result at call time.
		/// </summary>
		public static IEnumerable<T> Live<T>() where T : Behaviour =>
			Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<T>().Where(c => c.enabled).ToList();

		/// <summary>An object by name, inactive ones too.</summary>
		public static GameObject Any(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);

		/// <summary>
		/// The position is set after parenting through transform.position, so x, y and z are world
		/// coordinates, not offsets from the parent; Partes and Unidad set localPosition afterwards
		/// where they want a place relative to the parent.
		/// </summary>
		static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, string tag = null, GameObject parent = null)
		{
			var go = new GameObject(name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.position = new Vector3(x, y, z);
			return go;
		}

		/// <summary>
		/// The callback runs right after AddComponent, before the component is returned, so callers
		/// fill fields in one expression and chain .gameObject to add more.
		/// </summary>
		static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
		{
			T c = go.AddComponent<T>();
			set?.Invoke(c);
			return c;
		}

		/// <summary>
		/// Textures default to 64 by 64; Mat gives each material its own texture named like the
		/// material.
		/// </summary>
		static Texture2D Tex(string name, int w = 64, int h = 64) => new Texture2D(w, h) { name = name };
		static Material Mat(string name) => new Material { name = name, mainTexture = Tex(name) };
		static AudioClip Clip(string name) => new AudioClip { name = name };
		static GUIText Text(string name, string text = "", GameObject parent = null) => Obj(name, parent: parent).Add<GUIText>(t => t.text = text);
		/// <summary>
		/// The texture takes the inset's size, cast to int: Hud("barraVida", -290, 200, 200, 10)
		/// gives a 200 by 10 texture.
		/// </summary>
		static GUITexture Hud(string name, float x, float y, float w, float h, GameObject parent = null) =>
			Obj(name, parent: parent).Add<GUITexture>(t => { t.pixelInset = new Rect(x, y, w, h); t.texture = Tex(name, (int)w, (int)h); });
		static Texture2D[] Texs(params string[] names) => names.Select(n => Tex(n)).ToArray();

		/// <summary>Each scene has a Messenger first; duplicates remove themselves.</summary>
		static void Bus() => Obj("Messenger").Add<Messenger>();

		/// <summary>Built once per run: objects the game keeps across scenes.</summary>
		static bool Once(string name) => GameObject.Find(name) == null;

		static void Login()
		{
			Bus();
			// Once keeps a second visit to Login from making another KongregateAPI; sitelock and
			// nm are made on every visit.
			if (Once("KongregateAPI")) Obj("KongregateAPI").Add<KongregateAPI>();
			Obj("sitelock").Add<sitelock>();
			GUIText mensaje = Text("mensaje");
			Obj("nm").Add<nm>(n => { n.idJuego = 3; n.siguienteEscena = "Titulo"; n.mensaje = mensaje; });
		}

		/// <summary>
		/// Only the camera named "Main Camera" gets the MainCamera tag and an AudioSource, so
		/// others, such as camaraMisil, are never returned by Camera.main.
		/// </summary>
		static GameObject Camara(string name = "Main Camera", float x = 0, float y = 0, float z = 0)
		{
			GameObject cam = Obj(name, x, y, z, tag: name == "Main Camera" ? "MainCamera" : null);
			cam.Add<Camera>();
			if (name == "Main Camera") cam.Add<AudioSource>();
			return cam;
		}

		static void Titulo()
		{
			Bus();
			Camara().Add<comportamientoMenu>(m => { m.titulo = true; m.visible = true; m.menuFondo = Tex("menuFondo", 200, 250); m.sonidoSeleccion = Clip("seleccion"); });
			// The early return also skips barraInferior and levelup, so those HUD textures are
			// made once, together with the first obtenerVariables.
			if (!Once(".ObtenerVariables")) return;
			GUITexture barra = Hud("barraInferior", -300, -225, 600, 15);
			GUITexture levelUp = Hud("levelup", -100, 100, 200, 20);
			// Enumerable.Range(4, 20) gives achievement ids 4 to 23, twenty in all, each with a
			// material named logro4 to logro23.
			int[] logros = Enumerable.Range(4, 20).ToArray();
			GameObject ov = Obj(".ObtenerVariables");
			ov.Add<GUIText>();
			ov.Add<obtenerVariables>(v =>
			{
				v.barraInferior = barra; v.texturaLevelUp = levelUp; v.idLogros = logros;
				v.texturaLogros = logros.Select(i => Mat("logro" + i)).ToArray();
				v.texturaDescubierta = Mat("logroOculto"); v.texturaSponsors = Mat("sponsors");
				v.idItems = new[] { 1, 2, 3 }; v.logsHabilitados = true;
			});
			Obj(".SymeliaGold").Add<comportamientoSymeliaGold>();
		}

		static void Historia(string next)
		{
			Bus();
			var vinetas = new GUITexture[4];
			for (int i = 0; i < 4; i++)
			{
				// Add runs the callback at once, so tipo is 0 to 3 in step with vineta1 to
				// vineta4, and each panel's animation starts disabled.
				int tipo = i;
				vinetas[i] = Hud("vineta" + (i + 1), 50, 50, 300, 200);
				vinetas[i].gameObject.Add<animacionDimension>(a => { a.tipo = tipo; a.enabled = false; });
			}
			GUIText descripcion = Text("descripcion");
			Obj("controlHistoria").Add<controlHistoria>(h =>
			{
				h.vinetas = vinetas; h.descripcion = descripcion; h.escenaSiguiente = next;
				h.descripcionVineta = new[] { "The sky burns.", "Our base is under attack.", "Only you can stop them.", "Take off, pilot!" };
			});
		}

		static void SeleccionPersonaje()
		{
			Bus();
			// Three pilot objects, piloto1 to piloto3, all at height 1 over the origin.
			Transform[] pilotos = Enumerable.Range(1, 3).Select(i => Obj("piloto" + i, y: 1).transform).ToArray();
			GUIText descripcion = Text("descripcionPersonaje");
			Obj("seleccionPersonaje").Add<seleccionPersonaje>(s =>
			{
				s.personajes = pilotos; s.nombre = Texs("nombrePiloto1", "nombrePiloto2", "nombrePiloto3");
				s.descripcionPersonaje = new[] { "Ace of the north.", "Fast and fearless.", "The veteran." };
				s.descripcionTexto = descripcion; s.flechaIzq = Tex("flechaIzq"); s.flechaDer = Tex("flechaDer");
			});
		}

		/// <summary>The aircraft model's part tree that the scripts tint; parts listed with two materials have two.</summary>
		static void Partes(GameObject avion)
		{
			// A child named "GameObject" at the aircraft's own origin holds the twelve named
			// parts, each with two materials named after the part and the part plus "2".
			GameObject modelo = Obj("GameObject", parent: avion);
			modelo.transform.localPosition = Vector3.zero;
			foreach (string parte in new[] { "HornWing", "HornRfl3", "HornLfl2", "HornCono", "HornCon2", "HornLfl20", "HornLfl3", "HornRudd ", "HornRRud", "HornLRud", "HornFus2", "HornEsta" })
			{
				GameObject p = Obj(parte, parent: modelo);
				p.transform.localPosition = Vector3.zero;
				p.Add<Renderer>(r => r.materials = new[] { Mat(parte), Mat(parte + "2") });
			}
		}

		static void SeleccionAvion()
		{
			Bus();
			Transform[] aviones = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				int n = i;
				// The four aircraft stand in a row 10 apart: x is 0, 10, 20 and 30, all at z = 10.
				GameObject a = Obj("avion" + (i + 1), i * 10, 0, 10);
				Partes(a);
				a.Add<seleccionAvionesAvion>(s => s.avion = n);
				aviones[i] = a.transform;
			}
			GUITexture[] barras = new[] { "barraAtaque", "barraDefensa", "barraEnergia", "barraVelocidad", "barraMachinegun", "barraMisil" }
				.Select((n, i) => Hud(n, 40, 150 - 21 * i, 0, 15)).ToArray();
			GUIText puntos = Text("textoPoints");
			Camara().Add<seleccionAviones>(s =>
			{
				s.personajes = aviones; s.nombre = Texs("nombreAvion1", "nombreAvion2", "nombreAvion3", "nombreAvion4");
				s.descripcionPersonaje = new[] { "Hornet", "Viper", "Falcon", "Eagle" };
				s.flechaIzq = Tex("flechaIzq"); s.flechaDer = Tex("flechaDer"); s.escenaSiguiente = "mapa";
				s.inicialesAvion1 = new[] { 5, 5, 5, 5, 5, 5 }; s.inicialesAvion2 = new[] { 7, 4, 5, 6, 5, 4 }; s.inicialesAvion3 = new[] { 4, 7, 7, 3, 4, 6 };
				s.barraAtaque = barras[0]; s.barraDefensa = barras[1]; s.barraEnergia = barras[2];
				s.barraVelocidad = barras[3]; s.barraMachinegun = barras[4]; s.barraMisil = barras[5]; s.textoPoints = puntos;
			});
		}

		static void Mapa()
		{
			Bus();
			Camara();
			GUIText puntos = Text("textoPoints");
			// The map texture and comportamientoMapa share one object, whose inset is 900 by 450.
			Obj("mapa").Add<GUITexture>(t => { t.pixelInset = new Rect(-300, -225, 900, 450); t.texture = Tex("mapa", 900, 450); })
				.gameObject.Add<comportamientoMapa>(m => m.textoPoints = puntos);
			// The three point textures are made once and shared by all six objectives.
			Texture2D pasado = Tex("puntoPasado", 20, 20), cerrado = Tex("puntoDeshabilitado", 20, 20), abierto = Tex("puntoHabilitado", 20, 20);
			for (int n = 1; n <= 6; n++)
			{
				int num = n;
				GameObject punto = Obj("Escena" + n);
				// Each objective gets its own child GUIText named "descripcion", so six objects
				// share that name.
				Text("descripcion", parent: punto);
				punto.Add<comportamientoMapaObjetivo>(o =>
				{
					// Points zigzag: x = 20 + 90 (n - 1) gives 20, 110 up to 470, and y = 150 + 60
					// (n % 2) gives 210 for odd missions and 150 for even ones. Mission 1 needs
					// nothing, each later one needs the one before, and valor runs 0, 100 up to
					// 500.
					o.posicion = new Vector2(20 + 90 * (num - 1), 150 + 60 * (num % 2)); o.escenasRequisito = num == 1 ? new int[0] : new[] { num - 1 };
					o.puntoPasado = pasado; o.puntoDeshabilitado = cerrado; o.puntoHabilitado = abierto;
					o.descripcionEscena = "Mission " + num; o.nombreEscena = "Escena" + num; o.numeroEscena = num; o.valor = 100 * (num - 1);
				});
			}
			GUIText desc = Text("descBuyPoints");
			desc.pixelOffset = new Vector2(37.8f, 180);
			Obj("buyPoints").Add<comportamientoBuyPoints>(b => b.descBuyPoints = desc);
		}

		/// <summary>
		/// Part callbacks run in the order given, then a positive vida adds tiempoVida with that
		/// timer (0 adds none, as for misil and the items) before Engine.MakePrefab turns the
		/// object into a prefab.
		/// </summary>
		static GameObject Prefab(string name, float vida, params Action<GameObject>[] parts)
		{
			GameObject go = Obj(name);
			foreach (var p in parts) p(go);
			if (vida > 0) go.Add<tiempoVida>(t => t.timer = vida);
			return Engine.MakePrefab(go);
		}

		/// <summary>
		/// Returns a part callback for Prefab that adds a box collider of the given size.
		/// </summary>
		static Action<GameObject> Caja(float x, float y, float z) => go => go.Add<Collider>(c => c.size = new Vector3(x, y, z));

		/// <summary>An enemy unit tagged enemigo: energy, box, and a health bar child facing the player.</summary>
		static GameObject Unidad(GameObject go, int energia, int puntos, GameObject explosion, GameObject fuego, GameObject item)
		{
			// The tag is set here, so it replaces whatever tag the object was made with.
			go.tag = "enemigo";
			go.Add<Collider>(c => c.size = new Vector3(6, 3, 6));
			// fuego and item may be null, as for the convoy, and then the fields get null.
			go.Add<comportamientoEnergia>(e => { e.energia = energia; e.points = puntos; e.explosion = explosion; e.fuego = fuego?.transform; e.item = item?.transform; });
			// The health bar sits 5 units above the unit and is scaled 6 wide, matching the 6-wide
			// collider.
			GameObject barra = Obj("barraVida", parent: go);
			barra.transform.localPosition = new Vector3(0, 5, 0);
			barra.transform.localScale = new Vector3(6, 1, 1);
			barra.Add<comportamientoBarraVidaEnemigo>();
			return go;
		}

		static GameObject Avion(string name, float x, float y, float z, int estado, Transform[] despegue, Transform[] patrulla, GameObject explosion, GameObject fuego, GameObject item)
		{
			GameObject go = Obj(name, x, y, z);
			// Every enemy aircraft gets the same flight values, and Unidad gives each 300 energy
			// and 150 points.
			go.Add<comportamientoAvionEnemigo>(a => { a.estado = estado; a.waypointsDespegue = despegue; a.waypointsPatrulla = patrulla; a.distanciaAlerta = 80; a.velocidadVuelo = 20; a.aceleracionDespegue = 10; a.smoothPersecucion = 3; });
			return Unidad(go, 300, 150, explosion, fuego, item);
		}

		static GameObject Edificio(string name, float x, float z, int energia, int puntos, GameObject explosion)
		{
			// A building's centre is at y = 20 and its collider is 40 high, so the box spans y = 0
			// to 40.
			GameObject go = Obj(name, x, 20, z, tag: "edificio");
			go.Add<Collider>(c => c.size = new Vector3(20, 40, 20));
			go.Add<comportamientoEnergia>(e => { e.energia = energia; e.points = puntos; e.explosion = explosion; });
			return go;
		}

		/// <summary>Every gameplay scene: the ship flies from z = -120 towards a building at the origin.</summary>
		static void Escena()
		{
			Bus();
			AudioClip sonido = Clip("disparo");
			GameObject humo = Prefab("humo", 0.5f);
			GameObject explosion = Prefab("explosion", 1);
			GameObject fuego = Prefab("fuego", 2);
			// Bullets live 1.5 seconds through tiempoVida and are tagged "bala".
			GameObject bala = Prefab("bala", 1.5f, Caja(2, 2, 8), go => { go.tag = "bala"; go.Add<comportamientoBala>(b => { b.velocidad = 300; b.humoBala = humo; b.golpe = 50; b.sonido = sonido; }); });
			// With vida 0 the missile prefab gets no tiempoVida.
			GameObject misil = Prefab("misil", 0, Caja(2, 2, 6), go => go.Add<comportamientoMisil>(m => { m.velocidad = 120; m.humoBala = humo; m.explosion = explosion; m.sonido = sonido; m.fuerzaSeguimiento = 20; m.tiempoActivo = 0.2f; }));
			GameObject flare = Prefab("flare", 2, Caja(40, 40, 40), go => go.tag = "flare");
			GameObject itemMisiles = Prefab("itemMisiles", 0, Caja(6, 6, 6), go => { go.tag = "item"; go.Add<comportamientoItemMisiles>(i => i.sonido = Clip("item")); });
			GameObject itemEnergia = Prefab("itemEnergia", 0, Caja(6, 6, 6), go => { go.tag = "item"; go.Add<comportamientoItemEnergia>(i => i.sonido = Clip("item")); });
			GameObject proyectil = Prefab("antiaereo", 0, go => go.Add<comportamientoAntiaereo>(a => { a.velocidad = 60; a.explosion = explosion; a.explosionDisparo = humo; a.golpe = 200; a.sonido = sonido; }));

			// HUD
			GameObject pantalla = Obj("pantalla");
			// Background and bar share one rect, 200 by 10 at (-290, 200).
			GUITexture vidaFondo = Hud("barraVidaFondo", -290, 200, 200, 10, pantalla);
			GUITexture vida = Hud("barraVida", -290, 200, 200, 10, pantalla);
			GUITexture mira = Hud("muestraMira", -16, -16, 32, 32, pantalla);
			GUITexture lockMira = Hud("miraEnLocking", -24, -24, 48, 48, pantalla);
			// The cockpit overlay scales on both axes through manejoFullscreen.
			Hud("cabina", -300, -225, 600, 120, pantalla).gameObject.Add<manejoFullscreen>(m => { m.escalarX = true; m.escalarY = true; });
			Text("display");

			// The ship
			GameObject nave = Obj("nave", 0, 30, -120, tag: "Player");
			// The ship uses the same part tree as the selectable aircraft.
			Partes(nave);
			nave.Add<AudioSource>();
			nave.Add<comportamientoNave>(n =>
			{
				n.bala = bala; n.misil = misil; n.humoBala = humo; n.barraVida = vida; n.barraVidaFondo = vidaFondo;
				n.muestraMira = mira; n.miraEnLocking = lockMira; n.radioDeteccion = 150; n.goBack = Tex("goBack"); n.goDown = Tex("goDown");
			});
			nave.Add<comportamientoDetector>(d => { d.warningTag = new[] { "misil" }; d.flares = flare.transform; d.flaresActivado = true; });
			// The collider child is placed at the ship's own world position, so it sits at zero
			// offset from the ship.
			GameObject colisionador = Obj("collider", 0, 30, -120, parent: nave);
			colisionador.Add<Collider>(c => c.size = new Vector3(4, 2, 6));
			colisionador.Add<colisionador>(c => c.explosion = explosion.transform);

			Obj("radar").Add<comportamientoRadar>(r =>
			{
				r.radarBG = Tex("radarBG", 100, 100); r.centerObject = nave.transform; r.radarSize = 100;
				r.detectedTags = new[] { "enemigo", "edificio" }; r.puntosTags = Texs("puntoRojo", "puntoVerde");
			});

			// Cameras
			GameObject cam = Camara("Main Camera", 0, 32, -135);
			cam.Add<comportamientoCamara2>(c => c.look = nave.transform);
			// The in-game menu and blur exist from the start but begin disabled.
			cam.Add<comportamientoMenu>(m => { m.menuFondo = Tex("menuFondo", 200, 250); m.enabled = false; });
			cam.Add<BlurEffect>(b => b.enabled = false);
			// Made through Camara with another name, this camera is not tagged MainCamera and has
			// no AudioSource.
			GameObject camMisil = Camara("camaraMisil", 0, 32, -135);
			camMisil.Add<comportamientoCamara2>(c => { c.misil = true; c.look = nave.transform; });
			camMisil.Add<BlurEffect>(b => b.enabled = false);

			// Ground and water
			Obj("suelo", 0, -50, 0, tag: "suelo").Add<Collider>(c => c.size = new Vector3(1000, 100, 1000));
			Obj("Nighttime Water", 0, 0.5f, -60, tag: "agua").Add<Water>().gameObject.Add<Collider>(c => c.size = new Vector3(400, 1, 100));

			// Targets: a building ahead, one with a turret, a hangar that feeds the spawner
			GameObject edificio = Edificio("edificio", 0, 0, 40, 100, explosion);
			GameObject torreBase = Edificio("torreBase", 70, 40, 200, 150, explosion);
			GameObject hangar = Edificio("hangar", -70, 60, 200, 200, explosion);
			// The turret sits at (70, 45, 40), just above torreBase, whose box tops out at y = 40,
			// and revisionObjetoPrincipal points it at that building.
			GameObject torreta = Obj("torreta", 70, 45, 40);
			torreta.Add<comportamientoTorreta>(t => { t.bala = proyectil.transform; t.tiempoDisparo = 0.5f; t.n_balas = 3; t.tiempoDescanso = 2; t.distanciaDisparo = 200; });
			torreta.Add<revisionObjetoPrincipal>(r => r.objetoARevisar = torreBase.transform);

			// Enemy aircraft on waypoints, a UFO, a spawner and a convoy
			Transform[] patrulla = new[] { (80f, 50f, 60f), (-80f, 50f, 60f), (-80f, 50f, 180f), (80f, 50f, 180f) }
				.Select((p, i) => Obj("patrulla" + (i + 1), p.Item1, p.Item2, p.Item3).transform).ToArray();
			// The takeoff points rise from near the spawner at (-70, 5, 80) up to height 40.
			Transform[] despegue = new[] { Obj("despegue1", -70, 10, 100).transform, Obj("despegue2", -70, 40, 130).transform };
			Avion("enemigo", 0, 50, 180, 1, new Transform[0], patrulla, explosion, fuego, itemEnergia);
			Avion("ufo", -40, 45, -40, 1, new Transform[0], patrulla, explosion, fuego, itemMisiles)
				.Add<comportamientoUFO>().gameObject.Add<AudioSource>();
			// Both spawn types are built at the origin with estado 0 and no item drop, then turned
			// into prefabs; the spawner lists the hangar in objetosParaFuncionamiento.
			GameObject[] tipos = new[] { "avionA", "avionB" }.Select(n => Engine.MakePrefab(Avion(n, 0, 0, 0, 0, new Transform[0], patrulla, explosion, fuego, null))).ToArray();
			Obj("spawner", -70, 5, 80).Add<spawnerAviones>(s =>
			{
				s.aviones = tipos; s.waypointsDespegue = despegue; s.waypointsPatrulla = patrulla;
				s.tiempoSpawn = 4; s.tiempoRandom = 2; s.objetosParaFuncionamiento = new[] { hangar };
			});
			// The convoy is a plain object made an enemy through Unidad, with no fire or item, two
			// dust emitters as children and a two-point route along x = -100.
			GameObject convoy = Unidad(Obj("convoy", -100, 3, -60), 200, 120, explosion, null, null);
			foreach (string p in new[] { "polvo1", "polvo2" }) Obj(p, -100, 3, -60, parent: convoy).Add<ParticleEmitter>();
			convoy.Add<movimientoWaypoints>(m => { m.velocidad = 20; m.waypoints = new[] { Obj("ruta1", -100, 3, -20).transform, Obj("ruta2", -100, 3, 40).transform }; });

			// Pickups on the flight path, an enemy missile behind the ship, the objective pointer
			UnityEngine.Object.Instantiate(itemMisiles, new Vector3(0, 30, -95), Quaternion.identity);
			UnityEngine.Object.Instantiate(itemEnergia, new Vector3(0, 30, -80), Quaternion.identity);
			// The enemy missile starts 110 units behind the ship and chases the "Player" tag.
			Obj("misilEnemigo", 0, 30, -230, tag: "misil").Add<Collider>(c => c.size = new Vector3(2, 2, 6)).gameObject
				.Add<comportamientoMisil>(m => { m.tagPerseguir = "Player"; m.velocidad = 70; m.golpe = 300; m.tiempoVida = 6; m.tiempoActivo = 0; m.fuerzaSeguimiento = 20; m.humoBala = humo; m.explosion = explosion; m.sonido = sonido; });
			GameObject pointer = Obj("pointer", 0, 34, -115, parent: nave);
			// The pointer targets the three buildings in the order edificio, torreBase, hangar.
			pointer.Add<comportamientoPointer>(p => p.targets = new[] { edificio.transform, torreBase.transform, hangar.transform });

			// Level control
			Obj("_Central").Add<central>(c =>
			{
				// intro is on and two instruction lines are given, with the index array [0, 1]
				// into the three portraits.
				c.miNave = nave.transform; c.intro = true;
				c.instrucciones = new[] { "Destroy every building and enemy on the radar.", "Missiles follow a locked target." };
				c.instruccionesRetrato = Texs("retratoPiloto1", "retratoPiloto2", "retratoPiloto3");
				c.instruccionesRetratoIndice = new[] { 0, 1 };
				c.instruccionesTexto = Text("instrucciones");
				c.instruccionesFondo = Hud("fondoInstrucciones", -300, -225, 600, 100);
				c.missionAccomplished = Tex("missionAccomplished"); c.targetDestroyed = Tex("targetDestroyed"); c.youLost = Tex("youLost");
			});

			// Dressing
			Obj("faro", 20, 5, 20).Add<Light>(l => l.intensity = 2).gameObject.Add<luzIntermitente>();
			// Scene dressing: a blinking light, a spinning object at 90 per update rate, a flag,
			// and a river with an animated texture.
			Obj("helice", -20, 5, 20).Add<girar>(g => g.rate = 90);
			Obj("bandera", 30, 5, -30).Add<lookAtObject>();
			Obj("rio", 0, 0.1f, 200).Add<Renderer>().gameObject.Add<animacionTextura>();
		}

		static void Resumen()
		{
			Bus();
			// Four result texts, handed to resumen in this order.
			GUIText[] t = { Text("textoTiempo"), Text("textoTiempoPoints"), Text("textoEscenaPoints"), Text("textoTotalPoints") };
			Obj("resumen").Add<resumen>(r => { r.textoTiempo = t[0]; r.textoTiempoPoints = t[1]; r.textoEscenaPoints = t[2]; r.textoTotalPoints = t[3]; });
		}

		static void Creditos()
		{
			Bus();
			// The credits text moves with movimientoCreditos up to its limite of 200.
			Text("creditos", "A game by the studio.").gameObject.Add<movimientoCreditos>(m => m.limite = 200);
		}

		static void MostrarLogros()
		{
			Bus();
			// The GUITexture is added after MakePrefab, on the object it returns.
			GameObject medalla = Engine.MakePrefab(Obj("medalla"));
			medalla.Add<GUITexture>(g => g.pixelInset = new Rect(0, 0, 60, 60));
			Obj("logros").Add<mostrarLogros>(m => { m.logroMedalla = medalla.transform; m.numLogrosPorLinea = 5; m.dimension = 60; m.alturaInicio = 400; });
			GUITexture popup = Hud("medallaEscena", 0, 0, 64, 64);
			// The popup's logroMedalla is its own transform.
			popup.gameObject.Add<mostrarLogroEscena>(e => e.logroMedalla = popup.transform);
		}

		static void Menu2()
		{
			Bus();
			GameObject cam = Camara();
			cam.Add<comportamientoMenu2>(m => m.menuFondo = Tex("menuFondo2", 400, 400));
			// comportamientoCamara2 here gets no look target.
			cam.Add<comportamientoCamara2>();
			cam.Add<BlurEffect>(b => b.enabled = false);
		}

		static void PasarEscena()
		{
			Bus();
			GameObject centro = Obj("_Central");
			// A disabled central whose miNave is its own transform, for pasarEscena to find when
			// buscarCentral is set; it leads to Escena1.
			centro.Add<central>(c => { c.miNave = centro.transform; c.enabled = false; });
			Obj("pasarEscena").Add<pasarEscena>(p => { p.escena = "Escena1"; p.buscarCentral = true; });
		}

		static void Prueba()
		{
			Bus();
			Obj("prueba").Add<prueba>().gameObject.Add<pruebaVariables>();
			// A test scene: prueba and pruebaVariables on one object and a ship with
			// controlBasico.
			Obj("nave").Add<controlBasico>();
		}
	}
}
