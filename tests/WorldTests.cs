/*
 * Checks in-level behaviour by starting a level, then moving objects, setting energy or input axes
 * directly and stepping frames to watch the outcome. Spawned counts new objects of a given name
 * frame by frame so that short-lived ones are caught. Many expectations are numbers worked out
 * from speeds and damage factors, and the flight checks imply 0.02 s per frame, so 20 frames is
 * 0.4 s. Two checks set the screen to 1200 by 900 and restore 600 by 450 in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 18 to 27 and 32: enemies, turrets, bullets and missiles, damage, pickups, radar,
/// detector, cameras, pointer, convoy and scene dressing.</summary>
public class WorldTests : GameTest
{

	/// <summary>Runs frames one at a time and counts the distinct objects of that name that appeared.</summary>
	int Spawned(string name, int frames)
	{
		// The set is seeded with the objects already present so only newcomers count, and being a
		// set it ignores objects seen on several frames.
		var seen = new HashSet<GameObject>(Engine.Objects.Where(o => o.name == name));
		int before = seen.Count;
		// Checking after every single frame catches objects that appear and vanish within a few
		// frames.
		for (int i = 0; i < frames; i++) { G.Frames(1); seen.UnionWith(Engine.Objects.Where(o => o.name == name)); }
		return seen.Count - before;
	}

	[Fact]
	public void EnemiesPatrolChaseAndCrash()
	{
		Level();
		var enemigo = C<comportamientoAvionEnemigo>("enemigo");
		Vector3 p = enemigo.transform.position;
		G.Frames(20);
		// A distance of 8 over 20 frames at 20 units a second means each frame is 0.02 s.
		Assert.Equal(8, Vector3.Distance(p, enemigo.transform.position), 1); // 20 units a second
		// State 1 is what the enemy holds away from the ship, and state 2 is what it takes with
		// the ship close below and behind.
		Assert.Equal(1, enemigo.estado);
		G.Frames(30);
		Assert.InRange(enemigo.transform.eulerAngles.y, 20, 60); // turning right, to its first patrol point behind it
		G.Frames(525);
		Assert.InRange(enemigo.transform.eulerAngles.y, 240, 290); // past it, heading west for the second
		Nave.position = enemigo.transform.position + new Vector3(0, -10, -60);
		G.Frames(1);
		// The ship 10 below and 60 behind puts the enemy into state 2.
		Assert.Equal(2, enemigo.estado);
		Nave.position = new Vector3(0, 30, -120);
		G.Frames(1);
		// Moving the ship far away returns it to state 1.
		Assert.Equal(1, enemigo.estado);
		enemigo.transform.position = new Vector3(60, 1, 120);
		G.Frames(2);
		// Placed at height 1, the enemy is destroyed within two frames.
		Assert.Null(GameObject.Find("enemigo"));
	}

	[Fact]
	public void UfoStopsAndGoes()
	{
		Level();
		var ufo = C<comportamientoAvionEnemigo>("ufo");
		G.Frames(52);
		// After 52 frames the UFO is stopped, and 150 frames later it flies at 20 again.
		Assert.Equal(0, ufo.velocidadVuelo);
		G.Frames(150);
		Assert.Equal(20, ufo.velocidadVuelo);
	}

	[Fact]
	public void SpawnerLaunchesTypesInTurnWhileItsBuildingStands()
	{
		Level();
		int Miras() => Engine.Objects.Count(o => o.name == "muestraMira(Clone)" && o.guiTexture != null);
		int miras = Miras();
		// The waits below stop after 260 frames, so a spawner that never launches can't hang the
		// test.
		int frames = 0;
		while (Count("avionA(Clone)") == 0 && frames++ < 260) G.Frames(1);
		var avion = C<comportamientoAvionEnemigo>("avionA(Clone)");
		Assert.Equal(0, avion.estado); // taking off
		// Each launch adds one sight marker with a GUI texture.
		Assert.Equal(miras + 1, Miras());
		Vector3 p = avion.transform.position;
		G.Frames(10);
		Assert.True(Vector3.Distance(p, avion.transform.position) > 0);
		frames = 0;
		while (Count("avionB(Clone)") == 0 && frames++ < 260) G.Frames(1);
		// The second type follows the first, one aircraft at a time.
		Assert.Equal(1, Count("avionB(Clone)"));
		GameObject.Find("hangar").GetComponent<comportamientoEnergia>().energia = 0;
		G.Frames(3);
		// Destroying the hangar removes the spawner within three frames.
		Assert.Null(GameObject.Find("spawner"));
	}

	[Fact]
	public void TurretFiresBurstsRestsAndPauses()
	{
		Level();
		// Three shells in 80 frames, none in the next 90 and more within 30 make a burst, a rest,
		// then firing again, and none are fired while the menu is open.
		Assert.Equal(3, Spawned("antiaereo(Clone)", 80));
		Assert.Equal(0, Spawned("antiaereo(Clone)", 90));
		Assert.True(Spawned("antiaereo(Clone)", 30) > 0);
		G.Click("Menu");
		Assert.Equal(0, Spawned("antiaereo(Clone)", 100));
	}

	[Fact]
	public void ShellsExplodeOnTheirFuseAndHurtByDistance()
	{
		Level();
		var nave = C<comportamientoNave>("nave");
		var torreta = C<comportamientoTorreta>("torreta");
		var shell = ((Transform)Object.Instantiate(torreta.bala, Nave.position + new Vector3(0, 0, 100), Quaternion.identity)).GetComponent<comportamientoAntiaereo>();
		// Spawned 100 ahead and set to burst 30 ahead, the shell travels 70 at speed 60, scaled by
		// 0.85: 70 × 0.85 / 60 ≈ 0.99 s.
		Assert.Equal(70 * 0.85f / 60, shell.tiempoExplosion, 2); // to 30 ahead of the ship, at speed 60
		int antes = nave.energiaNave;
		shell.transform.position = Nave.position + new Vector3(0, 0, 20);
		shell.explotar();
		// Damage falls off linearly over 50 units, so at 20 away it is (50 − 20) × 200 / 50 × 0.85
		// = 102.
		Assert.Equal(antes - (int)((50 - 20) * 200 / 50f * 0.85f), nave.energiaNave);
		shell = ((Transform)Object.Instantiate(torreta.bala, Nave.position + new Vector3(0, 0, 60), Quaternion.identity)).GetComponent<comportamientoAntiaereo>();
		antes = nave.energiaNave;
		Assert.True(Spawned("explosion(Clone)", 60) >= 1);
		// The fuse explodes the shell on its own within 60 frames, and the conditional uses
		// Unity's object test so a destroyed shell reads as null.
		Assert.Null(shell ? shell.gameObject : null);
	}

	[Fact]
	public void BulletsFlyAndHitBuildingsEnemiesAndGround()
	{
		Level();
		G.Axis("Fire1", 1);
		G.Frames(70);
		Assert.Null(GameObject.Find("edificio"));
		// Seventy frames of firing destroy the building ahead, and the score shows 00100.
		Assert.True(Drew("00100"));
		G.Axis("Fire1", 0);

		var bala = C<comportamientoNave>("nave").bala;
		var enemigo = GameObject.Find("enemigo");
		Object.Instantiate(bala, enemigo.transform.position, Quaternion.identity);
		G.Frames(1);
		// A bullet placed on the enemy takes 50 of its 300 energy in one frame.
		Assert.Equal(300 - 50, enemigo.GetComponent<comportamientoEnergia>().energia);
		var suelo = (GameObject)Object.Instantiate(bala, new Vector3(50, 0, -50), Quaternion.identity);
		Vector3 p = suelo.transform.position;
		G.Frames(1);
		// At ground height the bullet is removed on the next frame.
		Assert.Null(suelo ? suelo : null);
		var vuela = (GameObject)Object.Instantiate(bala, new Vector3(50, 80, -50), Quaternion.identity);
		p = vuela.transform.position;
		G.Frames(1);
		// In the air the bullet moves 6 along z per frame, which is 300 a second at 0.02 s a
		// frame.
		Assert.Equal(6, vuela.transform.position.z - p.z, 2);
	}

	[Fact]
	public void MissilesFollowTheirTargetAndExplode()
	{
		Level();
		var nave = C<comportamientoNave>("nave");
		var enemigo = GameObject.Find("enemigo");
		// The enemy missile chases the nearest player; a flare makes it explode.
		var enemy = C<comportamientoMisil>("misilEnemigo");
		Assert.Same(GameObject.Find("nave"), enemy.locked);
		Assert.False(enemy.direccion()); // 110 away, beyond 100
		var otro = new GameObject("otro") { tag = "Player" };
		otro.transform.position = new Vector3(0, 30, -200);
		Vector3 p = Nave.position;
		Assert.True(enemy.direccion());
		// A nearer object tagged Player takes the lock, and the ship is not moved to make that
		// happen.
		Assert.Same(otro, enemy.locked); // the nearest player, the ship left where it is
		Assert.Equal(p, Nave.position);
		Object.Destroy(otro);
		Nave.position = new Vector3(0, 30, -180);
		// Moving the ship closer lets direccion succeed on it again.
		Assert.True(enemy.direccion());
		Object.Instantiate(C<comportamientoDetector>("nave").flares, enemy.transform.position, Quaternion.identity);
		G.Frames(1);
		// A flare at the missile's position destroys the missile within one frame.
		Assert.Null(GameObject.Find("misilEnemigo"));

		var misil = ((GameObject)Object.Instantiate(nave.misil, new Vector3(0, 50, 60), Quaternion.identity)).GetComponent<comportamientoMisil>();
		misil.locked = enemigo;
		G.Frames(20);
		Vector3 hacia = (enemigo.transform.position - misil.transform.position).normalized;
		// After 20 frames the missile points within about 26 degrees of the enemy, since the
		// cosine is above 0.9.
		Assert.True(Vector3.Dot(misil.transform.forward, hacia) > 0.9f);
		int e = enemigo.GetComponent<comportamientoEnergia>().energia;
		G.Frames(60);
		// Sixty more frames let the missile hit, so the enemy is either destroyed or has less
		// energy.
		Assert.True(enemigo == null || enemigo.GetComponent<comportamientoEnergia>().energia < e);

		// Unlocked, it flies straight and explodes on time.
		misil = ((GameObject)Object.Instantiate(nave.misil, new Vector3(-150, 80, -150), Quaternion.identity)).GetComponent<comportamientoMisil>();
		G.Frames(200);
		Assert.True(misil);
		G.Frames(60);
		// Without a lock the missile survives 200 frames and is gone by 260.
		Assert.False(misil);

	}

	[Fact]
	public void EnergyFallsThenFireExplosionDropAndRemoval()
	{
		Level();
		var energia = C<comportamientoEnergia>("convoy");
		var barra = GameObject.Find("convoy").transform.Find("barraVida");
		energia.OnDamage(50);
		G.Frames(1);
		// 200 minus 50 damage leaves 150.
		Assert.Equal(150, energia.energia);
		// The bar's x scale is 6 times the fraction of energy left: 6 × 150 / 200 = 4.5.
		Assert.Equal(6 * 150 / 200f, barra.localScale.x, 3);
		Vector3 haciaNave = (Nave.position - barra.position).normalized;
		Assert.True(Vector3.Dot(barra.up, haciaNave) > 0.99f); // faced, then tilted by 90 degrees

		var enemigo = C<comportamientoEnergia>("enemigo");
		int fuegos = Count("fuego(Clone)");
		enemigo.probItem = 1;
		enemigo.OnDamage(300);
		G.Frames(1);
		Assert.Null(GameObject.Find("enemigo"));
		// With probItem 1, the destroyed enemy leaves a fire and drops an energy item.
		Assert.Equal(fuegos + 1, Count("fuego(Clone)"));
		Assert.Equal(2, Count("itemEnergia(Clone)")); // with the one on the flight path
		int items = Count("itemMisiles(Clone)");
		C<comportamientoEnergia>("ufo").probItem = 0;
		C<comportamientoEnergia>("ufo").energia = 0;
		G.Frames(1);
		Assert.Null(GameObject.Find("ufo"));
		// With probItem 0, the UFO drops no missile item.
		Assert.Equal(items, Count("itemMisiles(Clone)"));

		GameObject.Find("torreBase").GetComponent<comportamientoEnergia>().energia = 0;
		G.Frames(2);
		// Destroying the turret base takes the turret with it within two frames.
		Assert.Null(GameObject.Find("torreta"));
	}

	[Fact]
	public void PickupsSpinAndSoundOnlyWithSoundOn()
	{
		Level();
		var item = GameObject.Find("itemEnergia(Clone)").transform;
		float y = item.eulerAngles.y;
		G.Frames(10);
		// 70 degrees a second over 10 frames of 0.02 s gives 14.
		Assert.Equal(14, item.eulerAngles.y - y, 1); // 70 degrees a second
		bool sonó = false;
		for (int i = 0; i < 40; i++) { G.Frames(1); sonó |= AudioSource.lastClip?.name == "item"; }
		// Flying on, the ship collects the item within 40 frames, and the item clip plays.
		Assert.True(sonó);

		Level(before: () => PlayerPrefs.SetInt("sonidoActivo", 0));
		sonó = false;
		for (int i = 0; i < 50; i++) { G.Frames(1); sonó |= AudioSource.lastClip?.name == "item"; }
		// With sound off, the same run plays no item clip.
		Assert.False(sonó);
		Assert.Equal(11, C<comportamientoNave>("nave").misiles);
	}

	[Fact]
	public void RadarDrawsBlipsInRangeTurnedWithTheHeading()
	{
		Level();
		// Without the radar pref, the radar object stays inactive.
		Assert.False(Example.Scenes.Any("radar").activeInHierarchy);

		Level(before: () => PlayerPrefs.SetInt("radar", 1));
		G.Frames(1);
		Assert.True(Drew("radarBG"));
		// At 600 by 450, the radar background is drawn at the top left as a 100 square.
		Assert.Contains(GUI.LastPass, l => l.StartsWith("DrawTexture (0, 0, 100, 100) [radarBG]"));
		string[] Blips() => GUI.LastPass.Where(l => l.Contains("[punto")).ToArray();
		// Within 200: the building, the turret base, the hangar, the UFO and the convoy.
		Assert.Equal(5, Blips().Length);
		string[] antes = Blips();
		Nave.eulerAngles = new Vector3(0, 90, 0);
		G.Frames(1);
		// Turning the ship 90 degrees moves the blips, because the display turns with the heading.
		Assert.NotEqual(antes, Blips());
		Screen.width = 1200; Screen.height = 900;
		try
		{
			G.Frames(1);
			// At 1200 by 900, the same 100 square moves to 100, 100.
			Assert.Contains(GUI.LastPass, l => l.StartsWith("DrawTexture (100, 100, 100, 100) [radarBG]"));
		}
		finally { Screen.width = 600; Screen.height = 450; }
	}

	[Fact]
	public void DetectorOpensTheRearCameraBeepsAndDropsFlares()
	{
		Level();
		// Without the detector pref, the detector component is disabled.
		Assert.False(C<comportamientoDetector>("nave").enabled);

		Level(before: () => PlayerPrefs.SetInt("detector", 1));
		G.Axis("Fire1", 1); // clears the building ahead
		var cam = C<Camera>("camaraMisil");
		// The rear camera starts closed, at zero width.
		Assert.Equal(0f, cam.rect.width);
		var audio = C<AudioSource>("nave");
		int flares = Spawned("flare(Clone)", 40);
		Assert.Equal(0.4f, cam.rect.width);
		// Within 40 frames the camera opens to 0.4 width, but no flare has been dropped yet.
		Assert.Equal(0, flares);
		// Exactly one flare follows in the next 150 frames, and afterwards the incoming missile is
		// gone.
		Assert.Equal(1, Spawned("flare(Clone)", 150));
		Assert.True(audio.plays > 3); // faster as it nears
		Assert.Null(GameObject.Find("misilEnemigo"));
		G.Frames(20);
		// Twenty frames after the missile is gone, the camera closes again.
		Assert.Equal(0f, cam.rect.width);
	}

	[Fact]
	public void CamerasChaseGoInsideFollowTheMissileAndBlurOnPause()
	{
		Level();
		var cam = C<comportamientoCamara2>("Main Camera");
		G.Frames(30);
		Assert.True(Vector3.Distance(cam.transform.position, Nave.position) < 25);
		// After 30 frames the camera sits within 25 of the ship and behind it in z.
		Assert.True(cam.transform.position.z < Nave.position.z); // behind
		G.Axis("Interior", 1); G.Frames(1); G.Axis("Interior", 0); G.Frames(2);
		Assert.True(cam.camaraDentro);
		// The inside view culls only layer 8, since ~(1 << 8) keeps every other layer.
		Assert.Equal(~(1 << 8), cam.camera.cullingMask);
		Assert.True(C<GUITexture>("cabina").enabled);
		var misil = GameObject.Find("camaraMisil").transform;
		// The missile camera sits 5 from the ship once its 0.05 upward offset is taken off.
		Assert.Equal(5, Vector3.Distance(misil.position - 0.05f * misil.up, Nave.position), 1);
		Assert.True(Vector3.Dot(misil.forward, Nave.position - misil.position) < 0); // faces back

		G.Click("Menu");
		// Pausing turns on blur on both cameras.
		Assert.True(C<BlurEffect>("Main Camera").enabled && C<BlurEffect>("camaraMisil").enabled);
		G.Click("Back to the Game");
		cam.look = null;
		G.Axis("Interior", 1); G.Frames(1); G.Axis("Interior", 0); G.Frames(1);
		Assert.False(cam.camaraDentro);
		// Going outside with no target must not throw.
		Assert.False(Printed("NullReferenceException")); // outside with no target yet
		// The ship is held in place each frame until the camera finds it, for at most 300 frames.
		for (int i = 0; i < 300 && cam.look == null; i++) { Nave.position = new Vector3(0, 30, -120); G.Frames(1); }
		// The camera had found its target only once more than five seconds had passed since the
		// level loaded.
		Assert.True(Time.timeSinceLevelLoad > 5);
		Assert.Same(Nave, cam.look);
	}

	[Fact]
	public void PointerAimsAtTheNearestTargetAndGoesWithTheLast()
	{
		Level();
		G.Frames(1);
		var pointer = GameObject.Find("pointer").transform;
		Vector3 hacia = (GameObject.Find("edificio").transform.position - pointer.position).normalized;
		// The pointer aims at the building first.
		Assert.True(Vector3.Dot(pointer.forward, hacia) > 0.999f);
		GameObject.Find("edificio").GetComponent<comportamientoEnergia>().energia = 0;
		G.Frames(2);
		hacia = (GameObject.Find("torreBase").transform.position - pointer.position).normalized;
		// With the building gone, the pointer turns to the turret base.
		Assert.True(Vector3.Dot(pointer.forward, hacia) > 0.999f);
		foreach (var n in new[] { "torreBase", "hangar" }) GameObject.Find(n).GetComponent<comportamientoEnergia>().energia = 0;
		G.Frames(3);
		// Once the last targets are destroyed, the pointer itself is removed.
		Assert.Null(GameObject.Find("pointer"));
	}

	[Fact]
	public void ConvoyDrivesItsRouteSlowsAndStopsTheDust()
	{
		Level();
		var convoy = C<movimientoWaypoints>("convoy");
		G.Click("Menu");
		Vector3 p = convoy.transform.position;
		G.Frames(20);
		// While the game is paused, the convoy does not move.
		Assert.Equal(p, convoy.transform.position);
		G.Click("Back to the Game");
		G.Frames(40);
		Assert.Equal(1, convoy.idWaypointActual);
		// Forty frames after resuming, the current waypoint index is 1 and the first dust is
		// emitting.
		Assert.True(GameObject.Find("polvo1").particleEmitter.emit);
		while (convoy.idWaypointActual < 2) G.Frames(1);
		// Reaching waypoint 2 drops the speed to 10 and starts the second dust.
		Assert.Equal(10, convoy.velocidad);
		Assert.True(GameObject.Find("polvo2").particleEmitter.emit);
		G.Frames(1);
		Assert.Equal(3, convoy.idWaypointActual);
		Assert.Equal(5, convoy.velocidad);
		Assert.False(GameObject.Find("polvo1").particleEmitter.emit);
		// At waypoint 3 the speed drops to 5, and both dust emitters stop.
		Assert.False(GameObject.Find("polvo2").particleEmitter.emit);
	}

	[Fact]
	public void SceneDressing()
	{
		Level();
		G.Axis("Boost", 1);
		G.Frames(2);
		G.Axis("Boost", 0);
		var humo = Engine.Objects.Where(o => o.name == "humo(Clone)").ToList();
		// Two frames of Boost leave smoke clones behind.
		Assert.NotEmpty(humo);
		var luz = C<Light>("faro");
		float giro = GameObject.Find("helice").transform.eulerAngles.y, minimo = luz.intensity;
		for (int i = 0; i < 50; i++) { G.Frames(1); minimo = System.Math.Min(minimo, luz.intensity); }
		// The propeller turns 90 degrees over 50 frames, which is 90 a second.
		Assert.Equal(90, GameObject.Find("helice").transform.eulerAngles.y - giro, 1);
		var bandera = GameObject.Find("bandera").transform;
		Assert.True(Vector3.Dot(bandera.forward, (Nave.position - bandera.position).normalized) > 0.999f);
		// Over those frames the beacon light dipped to 0.1 or less and rose back above 1.
		Assert.True(minimo <= 0.1f && luz.intensity > 1); // down, then back up
		// The river texture scrolls along x at half a unit per second.
		Assert.Equal(Time.time * 0.5f, GameObject.Find("rio").GetComponent<Renderer>().material.mainTextureOffset.x, 3);
		// All the smoke from the boost has been destroyed 50 frames later.
		Assert.All(humo, o => Assert.True(o == null));
		Screen.width = 1200; Screen.height = 900;
		try
		{
			G.Frames(1);
			// The cockpit inset is centred, with x and y at minus half of the 1200 by 900 screen.
			Assert.Equal(new Rect(-600, -450, 1200, 240), Inset("cabina"));
		}
		finally { Screen.width = 600; Screen.height = 450; }
	}
}
