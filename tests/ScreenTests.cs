/*
 * Checks the screens outside flight by loading each scene, stepping frames and clicking buttons,
 * then reading GUI insets and texts, PlayerPrefs values and the current scene. Prefs are seeded
 * before a load to set up points, unlocked levels and achievement states. Component fields are
 * changed directly when a case can't be reached by clicks alone. Several cases read the last GUI
 * pass to see which buttons or textures were drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8 to 11 and 28 to 31: story, pilot, aircraft and shop, map, summary, achievements,
/// credits, scene switch and test screens.</summary>
public class ScreenTests : GameTest
{
	[Fact]
	public void StoryPanelsAnimateAndTextTypesOut()
	{
		Title();
		G.Load("historia");
		G.Frames(10);
		// After ten frames the first panel is mid-animation, between 1 and 299 wide.
		Assert.InRange(Inset("vineta1").width, 1, 299);
		Assert.Equal("Th", Text("descripcion")); // one letter every four passes
		G.Click("Next");
		// Next starts the second panel's size animation, which raises its inset y over the
		// following 30 frames.
		Assert.True(C<animacionDimension>("vineta2").enabled);
		float y = Inset("vineta2").y;
		G.Frames(30);
		Assert.True(Inset("vineta2").y > y);
		G.Click("Next");
		G.Frames(30);
		Assert.NotEqual(50f, Inset("vineta3").x); // swings
		G.Click("Next");
		G.Frames(30);
		Assert.InRange(Inset("vineta4").width, 1, 299);
		// With its centre at 200, x is 200 minus half the width; for example, a width of 100 gives
		// an x of 150.
		Assert.Equal(50 - Inset("vineta4").width / 2 + 150, Inset("vineta4").x, 2); // widens around its centre
		G.Click("Next Scene");
		Assert.Equal("seleccionPersonaje", Scene);
	}

	[Theory]
	[InlineData("historia1", "seleccionAvion")]
	[InlineData("FinJuego", "creditos")]
	public void StoriesLeadOn(string story, string next)
	{
		Title();
		G.Load(story);
		// Three Next clicks step through the remaining panels before Next Scene is offered.
		for (int i = 0; i < 3; i++) G.Click("Next");
		G.Click("Next Scene");
		Assert.Equal(next, Scene);
	}

	[Fact]
	public void PilotRingTurnsAndWraps()
	{
		Title();
		G.Load("seleccionPersonaje");
		G.Frames(1);
		// The first pilot is shown on load and faces the camera at x 0, z -5.
		Assert.Equal("Ace of the north.", Text("descripcionPersonaje"));
		var piloto = GameObject.Find("piloto1").transform;
		void Faces(string name) // the chosen pilot faces the camera
		{
			Vector3 p = GameObject.Find(name).transform.position;
			Assert.Equal(0, p.x, 1);
			Assert.Equal(-5, p.z, 1);
		}
		Faces("piloto1");
		// Left from the first pilot wraps round to the third.
		G.Click("flechaIzq");
		Assert.Equal("The veteran.", Text("descripcionPersonaje"));
		G.Frames(100);
		Assert.True(piloto.position.x < -1); // turned away
		Faces("piloto3");
		G.Click("flechaDer");
		// Two steps right go from the third to the first, then to the second.
		G.Click("flechaDer");
		Assert.Equal("Fast and fearless.", Text("descripcionPersonaje"));
		G.Frames(100);
		Faces("piloto2");
		G.Click("Select Pilot");
		// The second pilot is saved as 1.
		Assert.Equal(1, Pref("personaje"));
		Assert.Equal("seleccionAvion", Scene);
	}

	[Fact]
	public void AircraftShopUpgradesAndSaves()
	{
		Title();
		PlayerPrefs.SetInt("points", 2000);
		G.Load("seleccionAvion");
		G.Frames(1);
		Assert.Equal(5, Pref("ataque1"));
		// Attack 5 draws a 75-wide bar and attack 6 a 90-wide one, which is 15 per level.
		Assert.Equal(75f, Inset("barraAtaque").width);
		G.Click("50pts");
		G.Frames(1);
		Assert.Equal(6, Pref("ataque1"));
		// One attack step takes 50 points, so 2000 becomes 1950.
		Assert.Equal(1950, Pref("points"));
		Assert.Equal(90f, Inset("barraAtaque").width);
		Assert.Equal("You have 1950 points.", Text("textoPoints"));
		Assert.True(Drew("100pts")); // the next step costs one more unit
		G.Click("30pts");
		Assert.Equal(9, Pref("missileAmmo"));
		G.Click("500pts");
		Assert.Equal(2, Pref("machineguns"));
		// The radar button is hit by screen position.
		G.ClickAt(520, 300); // radar, 300 points
		Assert.Equal(1, Pref("radar"));
		G.Click("400pts");
		Assert.Equal(1, Pref("detector"));
		G.Click("400pts"); // advanced control, shown as it is charged
		Assert.Equal(1, Pref("controlFacil"));
		// Each purchase is charged once: 2000 minus 1680 leaves 320.
		Assert.Equal(2000 - 50 - 30 - 500 - 300 - 400 - 400, Pref("points"));
		G.Frames(1);
		// With both 400-point items owned, no 400pts button is drawn.
		Assert.False(Drew("400pts"));

		G.Click("flechaDer");
		// Switching to the second aircraft reads that aircraft's own stored stats.
		Assert.Equal(7, Pref("ataque2"));
		Assert.Equal(4, Pref("defensa2"));
		var color = GameObject.Find("avion2").transform.Find("GameObject/HornWing").renderer.materials[1].color;
		Assert.Equal(0.39f, color.r, 3);
		Vector3 inicio = GameObject.Find("avion2").transform.position;
		G.Frames(60);
		Assert.NotEqual(inicio, GameObject.Find("avion2").transform.position);
		G.Frames(240);
		// After 300 frames the aircraft has moved, but it stays within 9 to 11 along z.
		Assert.InRange(GameObject.Find("avion2").transform.position.z, 9, 11); // hovers near its start
		G.Click("Select Aircraft");
		// The second aircraft is saved as 1, and the map opens.
		Assert.Equal(1, Pref("avion"));
		Assert.Equal("mapa", Scene);
	}

	[Fact]
	public void UpgradesStopAtTwentyAndNeedThePoints()
	{
		Title();
		PlayerPrefs.SetInt("points", 100000);
		PlayerPrefs.SetInt("defensa1", 20);
		G.Load("seleccionAvion");
		G.Frames(1);
		G.ClickAt(520, 110); // defence
		// At the cap of 20, the click neither raises defence nor takes points.
		Assert.Equal(20, Pref("defensa1"));
		Assert.Equal(100000, Pref("points"));
		PlayerPrefs.SetInt("points", 49);
		G.ClickAt(520, 90); // attack costs 50
		Assert.Equal(5, Pref("ataque1"));
		// 49 points is one short of the 50 an attack step costs, so nothing changes.
		Assert.Equal(49, Pref("points"));
	}

	[Fact]
	public void MapScrollsUnlocksAndOpensLevels()
	{
		Title();
		PlayerPrefs.SetInt("estadoEscena1", 2);
		PlayerPrefs.SetInt("points", 150);
		G.Load("mapa");
		G.Frames(1);
		Assert.Equal("Passed", GameObject.Find("Escena1").transform.Find("descripcion").guiText.text);
		Assert.Equal("100 points", GameObject.Find("Escena2").transform.Find("descripcion").guiText.text);
		Assert.Equal(2, GUI.LastPass.Count(l => l.StartsWith("Button") && l.Contains("punto"))); // Escena3 needs Escena2 passed
		G.ClickAt(120, 165); // Escena2, locked
		// With 150 points the locked level unlocks for 100, which leaves 50 points and state 1.
		Assert.Equal(50, Pref("points"));
		Assert.Equal(1, Pref("estadoEscena2"));
		Assert.Equal("Scene enabled!", GameObject.Find("Escena2").transform.Find("descripcion").guiText.text);
		G.Mouse(590, 200);
		G.Frames(10);
		// Holding the mouse near the right edge scrolls the map and pushes its inset below -300.
		Assert.True(Inset("mapa").x < -300);
		G.Mouse(300, 200);
		G.Frames(1);
		// The click is shifted by how far the map inset now sits from -300, so it still lands on
		// Escena2.
		float x = Inset("mapa").x + 300;
		G.ClickAt(120 + x, 165);
		Assert.Equal("Escena2", Scene);
		// Opening a level records its number as the current scene.
		Assert.Equal(2, Pref("escenaActual"));
	}

	[Fact]
	public void LockedPointWithoutPointsSaysSo()
	{
		Title();
		PlayerPrefs.SetInt("estadoEscena1", 2);
		G.Load("mapa");
		G.Frames(1);
		G.ClickAt(120, 165);
		Assert.Equal("You don't have enough points", GameObject.Find("Escena2").transform.Find("descripcion").guiText.text);
		// The warning reverts to the price after 160 frames.
		G.Frames(160);
		Assert.Equal("100 points", GameObject.Find("Escena2").transform.Find("descripcion").guiText.text);
	}

	[Theory]
	[InlineData(3, 330, "05:30", 63, "seleccionAvion")]
	[InlineData(6, 700, "11:40", 15, "historia1")]
	[InlineData(14, 45, "00:45", 560, "historia3")]
	public void SummaryAddsTheTimeBonusAndMovesOn(int escena, int segundos, string tiempo, int bonus, string siguiente)
	{
		Title();
		PlayerPrefs.SetInt("escenaActual", escena);
		PlayerPrefs.SetInt("tiempoEscena" + escena, segundos);
		PlayerPrefs.SetInt("points", 100);
		G.Load("Resumen");
		G.Frames(1);
		// Time shows as minutes and seconds: 330 s is 05:30, and 700 s is 11:40.
		Assert.Equal(tiempo, Text("textoTiempo"));
		Assert.Equal(bonus.ToString(), Text("textoTiempoPoints"));
		Assert.Equal((100 + bonus).ToString(), Text("textoTotalPoints"));
		G.Click("Continue...");
		// Continue marks the level passed with state 2, stores the new total and loads the next
		// screen for that level number.
		Assert.Equal(2, Pref("estadoEscena" + escena));
		Assert.Equal(100 + bonus, Pref("points"));
		Assert.Equal(siguiente, Scene);
		// Unless the account flag is cleared, as in the next test, no score submit is logged.
		Assert.False(Printed("kongregate.stats.submit"));
	}

	[Fact]
	public void SummarySubmitsToThePortalWithTheAccountSystemOff()
	{
		Title();
		C<obtenerVariables>(".ObtenerVariables").activarSymeliaSystem = false;
		PlayerPrefs.SetInt("escenaActual", 12);
		G.Load("Resumen");
		G.Click("Continue...");
		Assert.Equal("historia2", Scene);
		// With the account flag off, Continue logs an external score submit that carries the
		// stored points.
		Assert.True(Printed("ExternalCall: kongregate.stats.submit(Score, " + Pref("points") + ")"));
	}

	[Fact]
	public void AchievementsGridBonusAndButtons()
	{
		Title();
		var v = C<obtenerVariables>(".ObtenerVariables");
		// Every achievement except id 16 is marked earned, and loading the screen must then award
		// 16 as well.
		for (int i = 0; i < 20; i++) if (v.idLogros[i] != 16) v.estadoLogros[i] = 2;
		G.Load("mostrarLogros");
		G.Frames(1);
		int bonus = System.Array.IndexOf(v.idLogros, 16);
		Assert.Equal(2, v.estadoLogros[bonus]);
		var medallas = Engine.Objects.Where(o => o.name == "medalla(Clone)").Select(o => o.guiTexture).ToList();
		// There is one medal clone per achievement, 20 in all.
		Assert.Equal(20, medallas.Count);
		Assert.Equal("logro4", medallas[0].texture.name);
		Assert.Equal(new Rect(102, 298, 60, 60), medallas[0].pixelInset);
		// Medal 6 sits 84 to the right of medal 0 and 72 below it.
		Assert.Equal(new Rect(186, 226, 60, 60), medallas[6].pixelInset);

		PlayerPrefs.SetInt("escenaActual", 5);
		G.Load("Resumen");
		G.Click("Continue...");
		G.Load("mostrarLogros");
		G.Click("Continue");
		// After level 5's summary, Continue on the achievements screen goes to the ending story.
		Assert.Equal("FinJuego", Scene);
	}

	[Fact]
	public void AchievementsContinueAndRetryFollowTheLevelPassed()
	{
		Level(before: () => PlayerPrefs.SetInt("escenaActual", 1));
		FlightTests.KillTargets(G);
		// The 250 frames give time for the summary that follows a passed level.
		G.Frames(250);
		G.Click("Continue...");
		G.Load("mostrarLogros");
		G.Click("Continue");
		Assert.Equal("Escena2", Scene);
		G.Load("mostrarLogros");
		G.Click("Retry");
		// Retry sets the reintentar pref and reopens the same level.
		Assert.Equal(1, Pref("reintentar"));
		Assert.Equal("Escena1", Scene);
	}

	[Fact]
	public void HiddenMedalsAndThePopUp()
	{
		Title();
		G.Load("mostrarLogros");
		G.Frames(1);
		// With nothing earned, every medal shows the hidden texture.
		Assert.All(Engine.Objects.Where(o => o.name == "medalla(Clone)"), o => Assert.Equal("logroOculto", o.guiTexture.texture.name));
		var popup = C<GUITexture>("medallaEscena");
		G.Axis("Jump", 1);
		G.Frames(1);
		G.Axis("Jump", 0);
		// Pressing Jump earns achievement 6, which shows its medal in the popup and sets its state
		// to 1.
		Assert.Equal("logro6", popup.texture.name);
		var v = C<obtenerVariables>(".ObtenerVariables");
		Assert.Equal(1, v.estadoLogros[System.Array.IndexOf(v.idLogros, 6)]);
		float y = popup.pixelInset.y;
		G.Frames(200);
		// The popup then moves down over 200 frames.
		Assert.True(popup.pixelInset.y < y);
	}

	[Fact]
	public void CreditsRiseThenOfferTheTitle()
	{
		Title();
		G.Load("creditos");
		G.Frames(50);
		Assert.False(Drew("Back to Title"));
		// After 50 frames the text has risen to offset 100, and the title button is not drawn yet.
		Assert.Equal(100, C<GUIText>("creditos").pixelOffset.y, 1);
		G.Frames(60);
		G.Click("Back to Title");
		Assert.Equal("Titulo", Scene);
	}

	[Fact]
	public void SceneSwitchButtonsTimerAndSceneNumber()
	{
		Start();
		PlayerPrefs.SetInt("escenaActual", 4);
		G.Load("pasarEscena");
		// Loading this screen alone advances the current scene from 4 to 5.
		Assert.Equal(5, Pref("escenaActual"));
		G.Frames(147);
		Assert.Equal("pasarEscena", Scene);
		G.Frames(4);
		// The timer switches scenes between frames 147 and 151.
		Assert.Equal("Escena1", Scene);

		G.Load("pasarEscena");
		G.Click("PLAY in fastest quality");
		Assert.Equal("Escena1", Scene);
		// The fastest-quality button also sets the quality level before starting.
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);

		G.Load("pasarEscena");
		var p = C<pasarEscena>("pasarEscena");
		// A negative time keeps the screen from moving on by itself, and once a texture is set the
		// button is drawn with it and named after it.
		p.tiempo = -1;
		p.textura = new Texture2D(243, 58) { name = "jugar" };
		G.Frames(200);
		Assert.Equal("pasarEscena", Scene);
		G.Click("jugar");
		Assert.Equal("Escena1", Scene);
	}

	[Fact]
	public void TestScreens()
	{
		Start();
		G.Load("prueba");
		var nave = GameObject.Find("nave").transform;
		G.Axis("Vertical", 1);
		G.Frames(1);
		// One frame of Vertical input puts the ship at z 20.
		Assert.Equal(20, nave.position.z, 2);
		G.Axis("Vertical", 0);
		G.Click("baja");
		Assert.Equal("Escena1a", Scene);
		// The baja button loads the other level at the fastest quality.
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		G.Load("prueba");
		G.Axis("Jump", 1);
		G.Frames(1);
		// Jump loads the normal first level.
		Assert.Equal("Escena1", Scene);
	}
}
