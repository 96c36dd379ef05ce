/*
 * Drives the game through its menus with clicks and frames from the shared test base, then checks
 * prefs, audio sources, quality level, time scale and the loaded scene. One test covers the
 * message bus: a small listener component counts deliveries of the pause message, which shows that
 * duplicate registrations collapse and destroyed listeners are pruned. The in-game menu tests rely
 * on Level() starting a playable level with the ship, the central controller and the menu camera
 * in place.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 4 to 7: the message bus, the title menu, the in-game menu and the second pause menu.</summary>
public class MenuTests : GameTest
{
	/// <summary>A listener for the bus test only.</summary>
	public class Contador : MonoBehaviour
	{
		public int veces;
		public bool pausa;
		/// <summary>
		/// Each delivery adds one to the count and keeps the last flag, so the test sees both how
		/// often it was called and with what value.
		/// </summary>
		public void _JuegoPausa(MessageJuegoPausa msg) { veces++; pausa = msg.pausa; }
	}

	[Fact]
	public void MessagesReachEachListenerOnceAndDropDestroyedOnes()
	{
		Title();
		G.Load("mapa");
		G.Frames(1);
		// Loading a scene after the title must leave exactly one object named Messenger.
		Assert.Single(Engine.Objects, g => g.name == "Messenger");
		var oyente = new GameObject("oyente").AddComponent<Contador>();
		Messenger.instance.Listen("juegoPausa", oyente);
		// The same listener is registered once by component and once by its GameObject; the single
		// delivery checked below shows the second registration collapses into the first.
		Messenger.instance.Listen("juegoPausa", oyente.gameObject);
		// Constructing the message is enough to send it.
		new MessageJuegoPausa(true);
		Assert.Equal(1, oyente.veces);
		Assert.True(oyente.pausa);
		Object.Destroy(oyente.gameObject);
		G.Frames(1);
		new MessageJuegoPausa(false);
		// After the destroyed listener has been gone for a frame, the next send drops it from the
		// list kept under that message name.
		Assert.Empty((ArrayList)Messenger.instance.listeners["juegoPausa"]);
	}

	[Fact]
	public void TitleMenu()
	{
		Title();
		var audio = C<AudioSource>("Main Camera");
		G.Click("Deactivate Sound");
		Assert.Equal(0, Pref("sonidoActivo"));
		Assert.False(audio.enabled);
		G.Click("Activate Sound");
		Assert.Equal(1, Pref("sonidoActivo"));
		Assert.True(audio.enabled);
		G.Click("Quality");
		G.Click("Fastest");
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		G.Click("Instructions");
		G.Frames(1);
		Assert.Contains(GUI.LastPass, l => l.Contains("W, S, A, D to move"));
		G.Click("Back");
		G.Frames(1);
		Assert.True(Drew("Play"));
		G.Click("More Games");
		// Opening the games page shows up as a logged OpenURL line.
		Assert.True(Printed("OpenURL: http://www.studio.example/index.php?lang=en"));
		G.Click("Credits");
		Assert.Equal("creditos", Scene);
		// The credits click replaced the title scene, so the title is reloaded before Play is
		// tested.
		G.Load("Titulo");
		G.Click("Play");
		Assert.Equal("historia", Scene);
	}

	[Fact]
	public void InGameMenuPausesAndLeaves()
	{
		Level();
		var nave = GameObject.Find("nave").transform;
		G.Click("Menu");
		// Opening the menu freezes time and marks the central controller paused, and ten frames
		// later the ship has not moved along z.
		Assert.Equal(0, Time.timeScale);
		Assert.True(C<central>("_Central").pausa);
		Vector3 quieta = nave.position;
		G.Frames(10);
		Assert.Equal(quieta.z, nave.position.z);
		G.Click("Back to the Game");
		Assert.Equal(1, Time.timeScale);
		G.Frames(2);
		Assert.True(nave.position.z > quieta.z);

		var agua = C<Water>("Nighttime Water");
		G.Click("Menu"); G.Click("Quality"); G.Click("Fastest");
		// Picking a quality level also closes the menu, so time is back to 1 and Fastest has
		// switched the water effect off.
		Assert.False(agua.enabled);
		Assert.Equal(1, Time.timeScale);
		G.Click("Menu"); G.Click("Quality"); G.Click("High");
		Assert.True(agua.enabled);
		G.Click("Menu"); G.Click("Deactivate Sound");
		Assert.Equal(0, Pref("sonidoActivo"));
		Assert.False(C<AudioSource>("nave").enabled);
		G.Click("Instructions");
		G.Click("Back");
		// Leaving the instructions returns straight to play rather than to the paused menu.
		Assert.Equal(1, Time.timeScale);
		G.Click("Menu");
		G.Click("Go to Select Aircraft");
		Assert.Equal("seleccionAvion", Scene);
		// Leaving for another scene resets the time scale, so the next scene does not start
		// frozen.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void InGameMenuIsGoneOnceTheLevelIsPassed()
	{
		Level();
		FlightTests.KillTargets(G);
		Assert.True(C<central>("_Central").pasado);
		Assert.True(C<comportamientoMenu>("Main Camera").pasado);
		// Once the level is passed, the in-game Menu button is no longer drawn.
		Assert.False(Drew("Menu"));
	}

	[Fact]
	public void SecondPauseMenu()
	{
		Start();
		G.Load("comportamientoMenu2");
		var blur = C<BlurEffect>("Main Camera");
		G.Click("Menu");
		Assert.True(blur.enabled);
		Assert.True(Drew("Game Paused"));
		G.Click("Instructions");
		G.Frames(1);
		Assert.Contains(GUI.LastPass, l => l.Contains("W, S, A, D to move"));
		G.Click("Back");
		Assert.False(blur.enabled); // back to play
		G.Click("Menu");
		G.Click("Music and Sound On/off");
		Assert.False(C<AudioSource>("Main Camera").enabled);
		G.Click("Quality");
		G.Click("Fantastic");
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
		// Choosing a quality level also ends the pause, so blur stays off.
		Assert.False(blur.enabled);
		G.Click("Menu"); G.Click("Back to the game");
		Assert.False(blur.enabled);
		G.Click("Menu"); G.Click("Restart level");
		Assert.Equal("comportamientoMenu2", Scene);
		// Restart reloads the scene, which gives the camera a fresh blur component.
		Assert.NotSame(blur, C<BlurEffect>("Main Camera"));
		G.Click("Menu"); G.Click("Exit game");
		Assert.Equal("Titulo", Scene);
		G.Load("comportamientoMenu2");
		G.Click("Menu"); G.Click("Back to the map");
		Assert.Equal("mapa", Scene);
	}
}
