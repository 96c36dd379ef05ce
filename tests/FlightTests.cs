/*
 * Tests flight, weapons, contacts and the level control by running a level through GameTest.Level
 * and then changing the axes, prefs, positions and component fields. Results are read back from
 * transforms, GUI textures and text, drawn labels and object counts. Frame counts stand for time:
 * the speed, turn and lock-on figures are consistent with 0.02 seconds per frame.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>Jobs 15 to 17: the ship, its contacts, and the level control with its HUD.</summary>
public class FlightTests : GameTest
{
	/// <summary>Empties the energy of every target until none is left.</summary>
	public static void KillTargets(Game g)
	{
		// The loop runs for at most ten rounds and stops early once no tagged target is left. Each
		// round zeroes energia on every remaining enemigo and edificio and then runs two frames.
		// The last frame lets the level react to the final kill.
		for (int i = 0; i < 10; i++)
		{
			var left = GameObject.FindGameObjectsWithTag("enemigo").Concat(GameObject.FindGameObjectsWithTag("edificio")).ToList();
			if (left.Count == 0) break;
			foreach (var go in left) go.GetComponent<comportamientoEnergia>().energia = 0;
			g.Frames(2);
		}
		g.Frames(1);
	}

	static comportamientoNave Comp => C<comportamientoNave>("nave");

	[Fact]
	public void FliesTurnsBoostsAndFires()
	{
		Level();
		float z = Nave.position.z;
		G.Frames(10);
		float paso = (Nave.position.z - z) / 10;
		Assert.True(paso > 0.8f && paso < 0.9f); // 42.5 units a second at speed level 5
		G.Axis("Boost", 1);
		z = Nave.position.z;
		G.Frames(2);
		// Holding Boost makes the step 1.8 times as long, to two decimals, and leaves smoke
		// clones.
		Assert.Equal(paso * 1.8f, (Nave.position.z - z) / 2, 2);
		Assert.True(Count("humo(Clone)") >= 2);
		G.Axis("Boost", 0);
		G.Axis("Fire1", 1);
		G.Axis("Fire2", 1);
		G.Frames(40);
		// Over 40 frames with both buttons held, only one bullet and one missile are expected.
		Assert.Equal(1, Count("bala(Clone)"));
		Assert.Equal(1, Count("misil(Clone)"));
		Assert.Equal(43.75f, C<comportamientoBala>("bala(Clone)").golpe, 2);
		Assert.Equal(1375f, C<comportamientoMisil>("misil(Clone)").golpe, 2);
		G.Axis("Fire1", 0);
		G.Axis("Fire2", 0);
		G.Axis("Horizontal", 1);
		G.Frames(20);
		// Twenty frames at 75 degrees a second gives about 30 degrees.
		Assert.InRange(Nave.eulerAngles.y, 25, 35); // 75 degrees a second
		// After one missile is fired, ten are left.
		Assert.Equal(10, Comp.misiles);
	}

	[Theory]
	[InlineData(2, 2)]
	[InlineData(3, 3)]
	public void MachinegunsFireOneBulletEach(int machineguns, int bullets)
	{
		Level(before: () => PlayerPrefs.SetInt("machineguns", machineguns));
		G.Axis("Fire1", 1);
		G.Frames(52);
		// Within 52 frames, each machine gun fires exactly once.
		Assert.Equal(bullets, Count("bala(Clone)"));
	}

	[Fact]
	public void LockOnTakesTheTimeOfTheSpeedLevel()
	{
		Level(before: () => PlayerPrefs.SetInt("velocidad1", 20)); // 1 s instead of 2.5
		// The display still reads Locking... at 48 frames and reads Locked by 53, which is about
		// one second.
		G.Frames(48);
		Assert.Equal("Locking...", Text("display"));
		G.Frames(5);
		Assert.Equal("Locked", Text("display"));
		G.Axis("Fire2", 1);
		G.Frames(1);
		Assert.Equal(GameObject.Find("enemigo"), C<comportamientoMisil>("misil(Clone)").locked);
	}

	[Fact]
	public void DamageFollowsDefenceAndSizesTheHealthBar()
	{
		Level();
		var nave = Comp;
		Assert.Equal(875, nave.energiaNave); // 500 + 1500 * 5/20
		Assert.Equal(95f, Inset("barraVida").width, 3); // 200 * (0.3 + 0.7 * 5/20)
		nave.OnDamage(100); // defence 5: 0.85 of the hit
		// The 100-point hit takes 85, so 875 drops to 790, and the bar loses 10 pixels.
		Assert.Equal(790, nave.energiaNave);
		Assert.Equal(85f, Inset("barraVida").width, 3);
		nave.OnDamage(10000);
		Assert.Equal(0f, Inset("barraVida").width);
		G.Frames(1);
		// An emptied ship costs a life on the next frame.
		Assert.Equal(2, C<central>("_Central").vidas);
	}

	[Fact]
	public void AltitudeAndDistanceWarnAndThenDestroy()
	{
		Level();
		var central = C<central>("_Central");
		// The helper polls for up to 20 frames until the image is drawn.
		bool Warned(string image) { for (int i = 0; i < 20; i++) { G.Frames(1); if (Drew(image)) return true; } return false; }
		// A height of 65 and a distance of 170 only raise warnings. A height of 75 destroys the
		// ship at once.
		Nave.position = new Vector3(0, 65, -100);
		Assert.True(Warned("goDown"));
		Assert.Equal(3, central.vidas);
		Nave.position = new Vector3(0, 30, 170);
		Assert.True(Warned("goBack"));
		Assert.Equal(3, central.vidas);
		Nave.position = new Vector3(0, 75, -100);
		G.Frames(1);
		Assert.Equal(2, central.vidas);
	}

	[Fact]
	public void InvertMusicAndControlModes()
	{
		Level(before: () => PlayerPrefs.SetInt("controlFacil", 1));
		G.Click("Invert control");
		Assert.Equal(-1, Pref("invertido"));
		G.Click("Music");
		Assert.Equal(0, Pref("musica"));
		Assert.Equal(0f, C<AudioSource>("Main Camera").volume);
		G.Click("Music");
		Assert.Equal(1f, C<AudioSource>("Main Camera").volume);
		Assert.True(Drew("Reg. Control(c)"));
		// Holding Control for one frame and then releasing it switches from regular to advanced
		// control.
		G.Axis("Control", 1); G.Frames(1); G.Axis("Control", 0); G.Frames(2);
		Assert.True(Drew("Adv. Control(c)"));
		// Advanced control: the stick rolls, and the bank turns the heading.
		G.Axis("Horizontal", 1);
		G.Frames(10);
		G.Axis("Horizontal", 0);
		G.Frames(10);
		// A roll between 300 and 340 degrees is a bank of 20 to 60 degrees, which has turned the
		// heading by 1 to 30 degrees.
		Assert.InRange(Nave.eulerAngles.z, 300, 340);
		Assert.InRange(Nave.eulerAngles.y, 1, 30);

		Level(before: () => PlayerPrefs.SetInt("invertido", -1)); // saved earlier, and kept
		G.Frames(2);
		Assert.Equal(-1, Pref("invertido"));
		Assert.Contains(GUI.LastPass, l => l.StartsWith("Toggle(on)") && l.Contains("Invert control"));
	}

	[Fact]
	public void RespawnsAfterADeathWithLivesLeft()
	{
		Level();
		Nave.position = new Vector3(0, 1, -100);
		G.Frames(1);
		Assert.Equal(2, C<central>("_Central").vidas);
		// The respawned ship waits at z = -120 for the 140 frames after the crash and moves off by
		// frame 160.
		Assert.Equal(-120f, Nave.position.z);
		G.Frames(140);
		Assert.Equal(-120f, Nave.position.z);
		G.Frames(20);
		Assert.True(Nave.position.z > -120f);
	}

	[Fact]
	public void ContactsGiveItemsHurtAndDestroy()
	{
		Level();
		var nave = Comp;
		nave.energiaNave = 800;
		G.Frames(45); // through both pickups on the path
		Assert.Equal(11, nave.misiles);
		Assert.Equal(875, nave.energiaNave); // capped at the start energy
		// A bullet from the ship's own bullet prefab is placed on the collider object.
		Object.Instantiate(nave.bala, GameObject.Find("collider").transform.position, Quaternion.identity);
		G.Frames(1);
		Assert.Equal(832, nave.energiaNave); // 875 - 50 * 0.85

		Nave.position = new Vector3(0, 30, -5);
		G.Frames(1); // into the building
		Assert.Equal(2, C<central>("_Central").vidas);
		// The crash removes the HUD textures parented under pantalla and leaves one explosion.
		Assert.DoesNotContain(Scenes.Live<GUITexture>(), t => t.transform.parent?.name == "pantalla");
		Assert.Equal(1, Count("explosion(Clone)"));

		G.Frames(160); // respawned
		Nave.position = new Vector3(0, 1.5f, -100);
		G.Frames(1); // into the water, above the ground
		Assert.Equal(1, C<central>("_Central").vidas);
	}

	[Fact]
	public void BriefingReadoutsAndMissionAccomplished()
	{
		Title();
		G.Load("seleccionAvion");
		G.Click("Select Aircraft");
		PlayerPrefs.SetInt("personaje", 2);
		PlayerPrefs.SetInt("escenaActual", 4);
		G.Load("Escena4");
		G.Frames(10);
		// The briefing holds the time scale at 0 until the second Continue.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drew("retratoPiloto3"));
		Assert.Equal("Dest", Text("instrucciones")); // one letter every second pass
		G.Click("Continue...");
		G.Frames(1);
		Assert.True(Drew("retratoPiloto2"));
		G.Click("Continue...");
		Assert.Equal(1, Time.timeScale);
		Assert.True(C<comportamientoMenu>("Main Camera").enabled);
		G.Frames(60);
		Assert.True(Drew("00:02") && Drew("3") && Drew("00000"));
		GameObject.Find("edificio").GetComponent<comportamientoEnergia>().energia = 10;
		// A building hit down to zero energy is destroyed and adds 100 points to the score.
		new MessageEdificioGolpe(GameObject.Find("edificio"), 10);
		G.Frames(2);
		Assert.True(Drew("00100") && Drew("targetDestroyed"));

		KillTargets(G);
		Assert.True(Drew("missionAccomplished"));
		G.Frames(250);
		// About 250 frames after the win the game loads Resumen, with the points, the ammo and the
		// scene time stored.
		Assert.Equal("Resumen", Scene);
		Assert.True(Pref("points") >= 100);
		Assert.Equal(11, Pref("missileAmmo"));
		Assert.Equal(1, Pref("tiempoEscena4"));
	}

	[Fact]
	public void LosingEveryLifeShowsTheDefeatThenAircraftChoice()
	{
		Level();
		// Three crashes, 160 frames apart, use up every life.
		for (int i = 0; i < 3; i++)
		{
			Nave.position = new Vector3(0, 1, -100);
			G.Frames(160);
		}
		Assert.Null(GameObject.Find("nave"));
		Assert.True(Drew("youLost"));
		G.Frames(260);
		Assert.Equal("seleccionAvion", Scene);
	}

	[Theory]
	[InlineData(42, "00042")]
	[InlineData(9999, "09999")]
	[InlineData(12345, "12345")]
	public void ScoreIsPaddedToFiveDigits(int points, string shown)
	{
		Level(before: () => PlayerPrefs.SetInt("points", points));
		G.Frames(1);
		Assert.True(Drew(shown));
	}

	[Fact]
	public void TimeFormat()
	{
		Start();
		G.Load("pasarEscena");
		var central = C<central>("_Central");
		Assert.Equal("02:05", central.convertirTiempo(125));
		Assert.Equal("10:00", central.convertirTiempo(600));
		Assert.Equal("00:09", central.convertirTiempo(9));
		// Seconds are shown as minutes and seconds, and the minutes are not capped at two digits.
		Assert.Equal("100:00", central.convertirTiempo(6000));
	}
}
