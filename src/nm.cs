/*
 * Runs a login gate before the game. Start asks the server for an open session; a profile reply is
 * stored and the next scene loads, and otherwise OnGUI draws a login or registration form. The
 * login and register coroutines post those forms and report results in mensaje. A successful login
 * or the guest button writes the profile to PlayerPrefs through setearVariables, loads
 * siguienteEscena and then starts registrarJugando.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class nm : MonoBehaviour {
    public bool activarSymeliaSystem = true;
    public int idJuego;
    public GUIText mensaje;
    private int id;
    private string nombre = string.Empty;
    private int symeliaGold;	
    private string user = string.Empty, pass = string.Empty;
    private string nom = string.Empty, pass2 = string.Empty, email = string.Empty;
    /// <summary>
    /// Starts true so OnGUI draws nothing until Start's reply shows there is no session.
    /// </summary>
    private bool logueado = true;
    /// <summary>
    /// Chooses between the login form (true) and the register form (false). Register, Cancel and a
    /// successful registration switch it.
    /// </summary>
    public bool loginPage = true;
    public string siguienteEscena = "Titulo";
    // Use this for initialization
    public virtual IEnumerator Start () {	
        if(!activarSymeliaSystem){
            // Uses the fixed name "Titulo" here, whatever siguienteEscena holds.
            Application.LoadLevel("Titulo");
        }
        else{
            WWW www = new WWW("http://www.studio.example/administrador/obtenerVariables.php?idJuego=" + idJuego);	
            yield return www;

            string datos = www.text;
            // "-1", or a failed request, means no open session, which makes OnGUI draw the login
            // form; any other reply is read as a profile.
            if(datos == "-1" || !string.IsNullOrEmpty(www.error)){
                logueado = false;
            }
            else{
                // The reply is read as id|name|score|level|experience|gold, and empty number
                // fields become 0. For example, "7|abc|150||2|" gives id 7, name abc, score 150,
                // level 0, experience 2 and gold 0.
                string[] dato = datos.Split("|"[0]);

                // These locals shadow the fields of the same name, so the fields id, nombre and
                // symeliaGold stay unset.
                int id = 0;
                if(dato[0] != string.Empty){
                    id = int.Parse(dato[0]);
                }
                string nombre = dato[1];
                int puntaje = 0;
                if(dato[2] != string.Empty){
                    puntaje = int.Parse(dato[2]);
                }
                int nivel = 0;
                if(dato[3] != string.Empty){
                    nivel = int.Parse(dato[3]);
                }
                int exper = 0;
                if(dato[4] != string.Empty){
                    exper = int.Parse(dato[4]);
                }
                int symeliaGold = 0;
                if(dato[5] != string.Empty){
                    symeliaGold = int.Parse(dato[5]);
                }

                // PlayerPrefs are written before the scene change so the next scene can read the
                // profile. Unlike login, this path does not call registrarJugando.
                setearVariables(id, nombre, puntaje, nivel, exper, symeliaGold);

                Application.LoadLevel(siguienteEscena);
            }
        }
	}

    /// <summary>
    /// Immediate-mode GUI called every frame, so each field value is read back into user, pass and
    /// the other fields to persist between frames. Text fields cap input at 25 characters, and
    /// email at 35.
    /// </summary>
    public virtual void OnGUI(){
        if(!logueado){
            if(loginPage){
                GUI.Label(new Rect(Screen.width/2-140, Screen.height/2-50, 200, 20), "Username:");
                GUI.Label(new Rect(Screen.width/2-140, Screen.height/2-20, 200, 20), "Password:");
                user = GUI.TextField(new Rect(Screen.width/2-70, Screen.height/2-50, 200, 20), user, 25);
                pass = GUI.PasswordField(new Rect(Screen.width/2-70, Screen.height/2-20, 200, 20), pass, "*"[0], 25);

                // Button returns true only on the click frame. Login needs both fields non-empty
                // before the request starts.
                if(GUI.Button(new Rect(Screen.width/2 - 75, Screen.height/2+30, 150, 30), "Login")){

                    if(user != string.Empty && pass != string.Empty){
                        mensaje.text = "Processing...";
                      StartCoroutine(login(user, pass));
                    }						
                    else
                        mensaje.text = "You must enter your Username and Password in order to login";
                }

                if(GUI.Button(new Rect(Screen.width/2 - 75, Screen.height/2+70, 150, 25), "Register")){
                    loginPage = false;
                }

                // Stores a guest profile with id -1 and zeroed stats under the same keys
                // setearVariables and KongregateAPI use, then loads the next scene and reports a
                // play with reg 0.
                if(GUI.Button(new Rect(Screen.width/2 - 75, Screen.height/2+105, 150, 25), "Play as Guest")){
                    PlayerPrefs.SetString("nombre", "Guest");
                    PlayerPrefs.SetInt("id", -1);
                    PlayerPrefs.SetInt("idJuego", idJuego);
                    PlayerPrefs.SetInt("puntaje", 0);
                    PlayerPrefs.SetInt("nivelUsuario", 0);
                    PlayerPrefs.SetInt("experiencia", 0);
                    PlayerPrefs.SetInt("symeliaGold", 0);

                    Application.LoadLevel(siguienteEscena);

                    StartCoroutine(registrarJugando(0));
                }
            }
            else{
                GUI.Label(new Rect(Screen.width/2-170, Screen.height/2-60, 200, 20), "Name:");
                GUI.Label(new Rect(Screen.width/2-170, Screen.height/2-40, 200, 20), "Username:");
                GUI.Label(new Rect(Screen.width/2-170, Screen.height/2-20, 200, 20), "Password:");
                GUI.Label(new Rect(Screen.width/2-170, Screen.height/2+0, 200, 20), "Repeat Password:");
                GUI.Label(new Rect(Screen.width/2-170, Screen.height/2+20, 200, 20), "E-mail:");
                nom = GUI.TextField(new Rect(Screen.width/2-20, Screen.height/2-60, 200, 20), nom, 25);
                user = GUI.TextField(new Rect(Screen.width/2-20, Screen.height/2-40, 200, 20), user, 25);
                pass = GUI.PasswordField(new Rect(Screen.width/2-20, Screen.height/2-20, 200, 20), pass, "*"[0], 25);
                pass2 = GUI.PasswordField(new Rect(Screen.width/2-20, Screen.height/2+0, 200, 20), pass2, "*"[0], 25);
                email = GUI.TextField(new Rect(Screen.width/2-20, Screen.height/2+20, 200, 20), email, 35);
                GUI.Label(new Rect(Screen.width/2+180, Screen.height/2-40, 200, 20), "(*)");
                GUI.Label(new Rect(Screen.width/2+180, Screen.height/2-20, 200, 20), "(*)");
                GUI.Label(new Rect(Screen.width/2+180, Screen.height/2+0, 200, 20), "(*)");
                GUI.Label(new Rect(Screen.width/2+180, Screen.height/2+20, 200, 20), "(*)");

                GUI.Label(new Rect(Screen.width/2-160, Screen.height/2+50, 500, 20), "(*) = Required. Please register with a valid email address.");
                GUI.Label(new Rect(Screen.width/2-140, Screen.height/2+65, 500, 20), "We respect your privacy and will never spam it.");

                if(GUI.Button(new Rect(Screen.width/2 - 155, Screen.height/2+100, 150, 30), "Register")){
                    // Name is not checked here; only the four fields marked (*) are required.
                    if(user != string.Empty && pass != string.Empty && pass2 != string.Empty && email != string.Empty){
                        if(pass == pass2){
                            string[] t = email.Split("@"[0]);
                            string[] x = email.Split("."[0]);

                            // Dots may stand in the name and the domain, e.g. jo.e@mail.co.uk.
                            if(t.Length == 2 && x.Length >= 2 && t[0] != string.Empty && t[1] != string.Empty && x[0] != string.Empty && x[x.Length - 1] != string.Empty){
                                mensaje.text = "Processing...";
                                StartCoroutine(register(nom, user, pass, email));
                            }
                            else
                                mensaje.text = "The email address is not valid";
                        }
                        else
                            mensaje.text = "The password repeated doesn't match";
                    }					
                    else
                        mensaje.text = "You must complete all the fields marked with (*)";
                }

                if(GUI.Button(new Rect(Screen.width/2+5, Screen.height/2+100, 150, 30), "Cancel")){
                    loginPage = true;
                }
            }
        }
    }
	
	/// <summary>
	/// Posts the registration form and maps the server's reply to a message. The codes are "-1" for
	/// a username already taken, "-2" for a connection error and "-3" for a repeated email, and any
	/// other text counts as success. Parameters shadow the fields of the same name.
	/// </summary>
	public virtual IEnumerator register(string nom, string user, string pass, string email){
		// Create a form object for sending the registration data to the server
		WWWForm form = new WWWForm();
		// The username of the new player
		form.AddField( "username", user );
		// The password
		form.AddField( "password", pass );
		form.AddField( "name", nom );
		form.AddField( "email", email );
		// Create a download object
		WWW download = new WWW( "https://www.studio.example/administrador/register.php", form);
		// Wait until the download is done
		yield return download;
		
		// A transport error is checked before the reply text, so the result codes are read only
		// from completed responses.
		if(!string.IsNullOrEmpty(download.error)) {
			mensaje.text = "Error. Please try again or contact us to get support.";
			print( "Error downloading: " + download.error );			
		} else {
			if(download.text == "-1")
				mensaje.text = "The username "+user+" is already taken, please choose another one.";
			else if(download.text == "-2")
				mensaje.text = "Connection error. Please try again.";
			else if(download.text == "-3")
				mensaje.text = "You already registered the same email.";
			else{
				mensaje.text = "You have been registered.";
				// Returns to the login form. The username and password fields still hold what was
				// typed on the register form.
				loginPage = true;
			}
		}
	}


    /// <summary>
    /// Opens the web registration page in the browser as an alternative to the in-game form.
    /// </summary>
    public virtual void gotoRegister(){
        Application.OpenURL("http://www.studio.example/index.php?option=com_comprofiler&task=registers&lang=es");
    }

    /// <summary>
    /// Posts the username, password and idJuego. A reply of "-1" means bad credentials, and any
    /// other reply is parsed with the same six-field layout Start uses, then stored before the
    /// scene load and the play report.
    /// </summary>
    public virtual IEnumerator login(string user, string pass){
        // Create a form object for sending the login data to the server
        WWWForm form = new WWWForm();
        // The username of the player
        form.AddField("username", user);
        // The password
        form.AddField("password", pass);
        form.AddField("idJuego", idJuego);
        // Create a download object
        WWW download = new WWW("https://www.studio.example/administrador/login.php", form);
        // Wait until the download is done
        yield return download;


        if(!string.IsNullOrEmpty(download.error)) {
            mensaje.text = "Error. Please try again or contact us to get support.";
            print("Error downloading: "+download.error);		
        } 
        else {
            if(download.text == "-1"){
                mensaje.text = "Your Username/Password was incorrect. Please try again.";
            }
            else{	
                Debug.Log(download.text);
                string datos = download.text;
                string[] dato = datos.Split("|"[0]);

                int id = 0;
                if(dato[0] != string.Empty){				
                    id = int.Parse(dato[0]);
                }
                string nombre = dato[1];
                int puntaje = 0;
                if(dato[2] != string.Empty){
                    puntaje = int.Parse(dato[2]);
                }
                int nivel = 0;
                if(dato[3] != string.Empty){
                    nivel = int.Parse(dato[3]);
                }
                int exper = 0;
                if(dato[4] != string.Empty){
                    exper = int.Parse(dato[4]);
                }
                int symeliaGold = 0;
                if(dato[5] != string.Empty){
                    symeliaGold = int.Parse(dato[5]);
                }

                setearVariables(id, nombre, puntaje, nivel, exper, symeliaGold);

                Application.LoadLevel(siguienteEscena);

                // Reports a play with reg 1 for a logged-in user, compared with 0 from the guest
                // button.
                StartCoroutine(registrarJugando(1));
            }	
        }
    }
	
	/// <summary>
	/// Sends a fire-and-forget GET with operation 13, the idJuego read back from PlayerPrefs and
	/// the reg flag. The response is awaited but not inspected.
	/// </summary>
	public virtual IEnumerator registrarJugando(int reg){
		WWW w1 = new WWW("http://www.studio.example/administrador/operacionesJuego.php?operacion=13&idJuego="+PlayerPrefs.GetInt("idJuego")+"&reg="+reg);
	    yield return w1;
	}

    /// <summary>
    /// The user parameter is the display name stored under "nombre". The idJuego saved comes from
    /// this component's field, not from a parameter.
    /// </summary>
    public virtual void setearVariables(int id, string user, int puntaje, int nivel, int exper, int symeliaGold){
        PlayerPrefs.SetString("nombre", user);
        PlayerPrefs.SetInt("id", id);
        PlayerPrefs.SetInt("idJuego", idJuego);
        PlayerPrefs.SetInt("puntaje", puntaje);
        PlayerPrefs.SetInt("nivelUsuario", nivel);
        PlayerPrefs.SetInt("experiencia", exper);
        PlayerPrefs.SetInt("symeliaGold", symeliaGold);
    }

    // Update is called once per frame
    public virtual void Update () {
	
	}
}
