/*
 * Tests the sign-in and account flow by driving the game's own forms and messages through the
 * GameTest helpers. Most tests start with SignIn, which brings up the loopback server, registers,
 * logs in and ends in Titulo. Each test then checks the scene name, PlayerPrefs values, GUIText
 * captions, drawn GUI labels and logged lines. Steps inside a test depend on their order, because
 * the prefs and the server's accounts stay in place across the Start calls a test makes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1, 2, 3, 12, 13 and 14: sign-in, portal, site lock, buying points, gold, profile sync.</summary>
public class AccountTests : GameTest
{
	[Fact]
	public void SignInStoresTheProfileAndOpensTitle()
	{
		SignIn();
		Assert.Equal("Titulo", Scene);
		Assert.Equal("bob", PlayerPrefs.GetString("nombre"));
		Assert.Equal(1, Pref("id"));
		Assert.Equal(3, Pref("idJuego"));
		// The open session skips the form next time.
		G.Load("Login");
		G.Frames(2);
		Assert.Equal("Titulo", Scene);
	}

	[Fact]
	public void LoginFormMessages()
	{
		WithServer();
		Start();
		G.Frames(1);
		G.Click("Login");
		Assert.Equal("You must enter your Username and Password in order to login", Text("mensaje"));
		G.Type(1, "nobody"); G.Type(2, "x");
		G.Click("Login");
		G.Frames(1);
		Assert.Equal("Your Username/Password was incorrect. Please try again.", Text("mensaje"));
		// Once the server is stopped, the same click gets the generic error message instead of the
		// wrong-password message.
		Server.Stop();
		G.Click("Login");
		G.Frames(1);
		Assert.Equal("Error. Please try again or contact us to get support.", Text("mensaje"));
		Assert.Equal("Login", Scene);
	}

	[Fact]
	public void RegisterFormMessages()
	{
		SignIn("ann", "pw", "ann@mail.example");
		Start();
		G.Frames(1);
		var nm = C<nm>("nm");
		// Each attempt sets loginPage back to false so the register form is drawn again. The
		// fields are then typed into text boxes 2 to 5.
		string Register(string user, string pass, string pass2, string email)
		{
			nm.loginPage = false;
			G.Frames(1);
			G.Type(2, user); G.Type(3, pass); G.Type(4, pass2); G.Type(5, email);
			G.Click("Register");
			G.Frames(1);
			return Text("mensaje");
		}
		Assert.Equal("You must complete all the fields marked with (*)", Register("", "a", "a", "x@y.z"));
		Assert.Equal("The password repeated doesn't match", Register("joe", "a", "b", "x@y.z"));
		Assert.Equal("The email address is not valid", Register("joe", "a", "a", "joe.mail.example"));
		Assert.Equal("The username ann is already taken, please choose another one.", Register("ann", "a", "a", "new@mail.x"));
		Assert.Equal("You already registered the same email.", Register("joe", "a", "a", "ann@mail.example"));
		// A two-letter name and a multi-part domain such as co.uk still count as valid.
		Assert.Equal("You have been registered.", Register("jo", "a", "a", "jo.e@mail.co.uk"));
		Assert.Equal("You have been registered.", Register("joe", "a", "a", "joe@mail.x"));
		// A successful registration switches the form back to the login page.
		Assert.True(nm.loginPage);
	}

	[Fact]
	public void GuestAndAccountSystemOffAndRegisterPage()
	{
		WithServer();
		Start();
		G.Frames(1);
		G.Click("Play as Guest");
		G.Frames(1);
		Assert.Equal("Titulo", Scene);
		Assert.Equal("Guest", PlayerPrefs.GetString("nombre"));
		Assert.Equal(-1, Pref("id"));

		Start();
		// The test expects Titulo here, even though siguienteEscena names mapa.
		C<nm>("nm").activarSymeliaSystem = false;
		C<nm>("nm").siguienteEscena = "mapa";
		G.Frames(1);
		Assert.Equal("Titulo", Scene);

		Start();
		G.Send("nm", "gotoRegister", null);
		Assert.True(Printed("OpenURL: http://www.studio.example/index.php?option=com_comprofiler&task=registers"));
	}

	[Fact]
	public void PortalSignInStoresTheGuestProfile()
	{
		Start("http://www.studio.example/game.html");
		Assert.True(Printed("kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded')"));
		// The payload is split on '|' into user id, username and token, as the asserts below show.
		G.Send("KongregateAPI", "OnKongregateAPILoaded", "77|kong|tok");
		var api = C<KongregateAPI>("KongregateAPI");
		Assert.Equal(77, api.userId);
		Assert.Equal("tok", api.gameAuthToken);
		Assert.Equal("kong", KongregateAPI.username);
		Assert.Equal(77, Pref("userId"));
		Assert.Equal(3, Pref("idJuego"));
		Assert.Equal(-1, Pref("id"));
	}

	/// <summary>
	/// Only the first page is redirected. The site list matches regardless of case, and a null
	/// page, which means no URL, is not redirected. A redirect also removes the sitelock object.
	/// </summary>
	[Theory]
	[InlineData("http://cheat.example/copy.html", true)]
	[InlineData("http://www.GAMEJOLT.com/games/war", false)]
	[InlineData(null, false)]
	public void SiteLockRedirectsOutsideTheListedSites(string page, bool redirected)
	{
		Start(page);
		G.Frames(1);
		Assert.Equal(redirected, Printed("top.location.href=\"http://www.studio.example\""));
		Assert.Equal(redirected, GameObject.Find("sitelock") == null);
	}

	[Fact]
	public void BuyPointsGoesThroughTheServerOrIsRefused()
	{
		SignIn();
		G.Load("mapa");
		// 101 points are priced at 26 gold. Later, 40 gold minus the 25 that 100 points cost
		// leaves 15.
		G.Type(1, "101");
		Assert.Contains("26 Symelia Gold", Text("descBuyPoints"));
		G.Click("Buy Now!");
		G.Frames(1);
		Assert.Contains("Confirm?", Text("descBuyPoints"));
		G.Click("Yes");
		Assert.Equal("Sorry, you don't have enough Symelia Gold to buy this.", Text(".ObtenerVariables"));
		Assert.Equal(0, Pref("points"));

		Server.SetGold("bob", 40);
		// Loading Login with an open session goes straight to Titulo, which reads the new gold
		// from the server.
		G.Load("Login");
		G.Frames(2);
		G.Load("mapa");
		G.Type(1, "100");
		G.Click("Buy Now!");
		G.Click("Yes");
		G.Frames(1);
		Assert.Equal("Operation successful. Thank you!", Text(".ObtenerVariables"));
		Assert.Equal(100, Pref("points"));
		Assert.Equal(15, Pref("symeliaGold"));
		// After enough frames the purchase message goes back to the welcome line.
		G.Frames(400);
		Assert.Equal("Welcome, bob", Text(".ObtenerVariables"));
	}

	[Fact]
	public void GoldCounterRegistersAGuestOrOpensThePurchasePage()
	{
		SignIn();
		G.Frames(1);
		Assert.True(Drew("0") && Drew("Get more!"));
		G.Click("Get more!");
		Assert.True(Printed("OpenURL: http://www.studio.example/administrador/iniciarPaginaCompra.php?uid=1"));

		// Title starts a fresh guest game without a server. Its Register button leads to Login and
		// removes the kept profile objects.
		Title();
		G.Click("Register");
		G.Frames(1);
		Assert.Equal("Login", Scene);
		Assert.Null(GameObject.Find(".ObtenerVariables"));
		Assert.Null(GameObject.Find(".SymeliaGold"));
	}

	[Fact]
	public void ProfileSyncForAGuestAndASignedInUser()
	{
		Title();
		// These are the guest defaults for missile ammo and the first scene's state.
		Assert.Equal(8, Pref("missileAmmo"));
		Assert.Equal(1, Pref("estadoEscena1"));
		Assert.Equal("You are not registered. To save your progress, ", Text(".ObtenerVariables"));
		Assert.True(Drew("register here"));
		G.Click("register here");
		G.Frames(1);
		Assert.Equal("Login", Scene);
		Assert.Null(GameObject.Find(".ObtenerVariables"));

		SignIn();
		G.Frames(2);
		Assert.Equal("Welcome, bob", Text(".ObtenerVariables"));
		// Nothing stored yet: defaults, then the first sync stores them on the server.
		Assert.Equal(8, Pref("missileAmmo"));
		PlayerPrefs.SetInt("missileAmmo", 12);
		PlayerPrefs.SetInt("estadoEscena2", 2);
		G.Load("seleccionAvion");
		G.Click("Select Aircraft"); // syncs to the server
		G.Send(".ObtenerVariables", "enviarLogro", "9");
		// Item 2 is refused while the gold is 0. With 150 gold on both the server and the local
		// prefs, it succeeds and leaves 50, so it costs 100.
		G.Send(".ObtenerVariables", "comprarItem", "2");
		Assert.Equal("Sorry, you don't have enough Symelia Gold to buy this.", Text(".ObtenerVariables"));
		Server.SetGold("bob", 150);
		PlayerPrefs.SetInt("symeliaGold", 150);
		G.Send(".ObtenerVariables", "comprarItem", "2");
		G.Frames(1);
		Assert.Equal("Operation successful. Thank you!", Text(".ObtenerVariables"));
		Assert.Equal(50, Pref("symeliaGold"));
		G.Send(".ObtenerVariables", "enviarPuntaje", "500");
		G.Send(".ObtenerVariables", "obtenerPuntajesJugadores", null);
		G.Frames(1);
		Assert.Equal("datos: bob...........500", Text(".ObtenerVariables"));
		G.Send(".ObtenerVariables", "cargarSponsors", "2");
		G.Frames(1);
		Assert.Equal("sponsors2.jpg", C<obtenerVariables>(".ObtenerVariables").texturaSponsors.mainTexture.name);

		// A new start reads the stored parameters, achievements and items back.
		SignIn(register: false);
		G.Frames(2);
		Assert.Equal(12, Pref("missileAmmo"));
		Assert.Equal(2, Pref("estadoEscena2"));
		var v = C<obtenerVariables>(".ObtenerVariables");
		// The state stored for achievement 9 sits at the same index as its id in idLogros.
		Assert.Equal(2, v.estadoLogros[System.Array.IndexOf(v.idLogros, 9)]);
		Assert.Contains(Server.Logs, l => l == "Usuario bob ha comprado el item id: 2");

		// After a start whose data request failed, a sync uploads nothing over the saved progress.
		Start();
		G.Frames(1);
		G.Type(1, "bob"); G.Type(2, "pw");
		G.Click("Login");
		G.Frames(1);
		// Pointing WWW_SERVER at port 1 during the frames after login makes the profile requests
		// fail. The real port is restored before the sync.
		System.Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:1");
		G.Frames(12);
		System.Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + Server.Port);
		G.Load("seleccionAvion");
		G.Click("Select Aircraft");
		SignIn(register: false);
		G.Frames(2);
		// The earlier progress survives, so the failed start uploaded nothing over it.
		Assert.Equal(2, Pref("estadoEscena2"));
	}

	[Fact]
	public void WithoutTheServerTheGameShowsItsOwnErrors()
	{
		Start();
		G.Frames(1);
		Assert.True(Drew("Play as Guest")); // no session: the login form
		Assert.Equal("Login", Scene);
		// With an id but no server, Titulo's request fails. The error shows in the text, and no
		// exception is logged in the frames after.
		PlayerPrefs.SetInt("id", 5);
		G.Load("Titulo");
		G.Frames(3);
		Assert.StartsWith("error: ", Text(".ObtenerVariables"));
		G.Frames(10);
		Assert.False(Printed("Exception"));
	}

	[Fact]
	public void ExperienceIntoANewLevelShowsTheLevelUpBar()
	{
		SignIn();
		G.Frames(2);
		Assert.Equal(0f, Inset("levelup").width);
		G.Send(".ObtenerVariables", "registrarExperiencia", "100");
		G.Frames(3);
		Assert.True(Inset("levelup").width > 0);
		// The stored experience is 104 after a message of 100. The level-up bar grows and then
		// shrinks back to zero after 300 frames.
		Assert.Equal(104, Pref("experiencia"));
		G.Frames(300);
		Assert.Equal(0f, Inset("levelup").width);
	}
}
