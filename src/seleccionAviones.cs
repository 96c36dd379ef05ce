/*
 * Runs the aircraft selection and upgrade screen. Awake restores the last chosen aircraft from
 * PlayerPrefs and calls escribirDescripcion, which loads that aircraft's baseline stats and raises
 * its six stored levels to at least those baselines. OnGUI lets the player cycle aircraft, spend
 * the shared "points" balance on levels and one-off items, and confirm the choice. Stored levels
 * use keys such as "ataque1" to "ataque3" (index + 1), and the private stat fields mirror them
 * through actualizarIndicadores. Update slides this object sideways toward the selected model.
 */
using System;
using UnityEngine;

[Serializable]
public class seleccionAviones : MonoBehaviour
{
    public Transform[] personajes;

    public string[] descripcionPersonaje;

    private int nPersonajes;

    public Texture[] nombre;

    public Texture flechaIzq;

    public Texture flechaDer;

    private int personajeActual;

    public string escenaSiguiente;

    /// <summary>
    /// Baseline levels are read by position: 0 ataque, 1 defensa, 2 energia, 3 velocidad, 4
    /// machinegunNivel, 5 missileNivel, so each array needs at least six entries. Index 1 uses
    /// inicialesAvion2, index 2 uses inicialesAvion3, and any other index uses inicialesAvion1.
    /// </summary>
    public int[] inicialesAvion1;

    public int[] inicialesAvion2;

    public int[] inicialesAvion3;

    public GUITexture barraAtaque;

    public GUITexture barraDefensa;

    public GUITexture barraEnergia;

    public GUITexture barraVelocidad;

    public GUITexture barraMachinegun;

    public GUITexture barraMisil;

    public GUIText textoPoints;

    /// <summary>
    /// These hold copies of the selected aircraft's stored levels, refreshed by
    /// actualizarIndicadores. They drive the prices and bar widths in OnGUI.
    /// </summary>
    private int ataque;

    private int defensa;

    private int energia;

    private int velocidad;

    private int machinegunNivel;

    private int missileNivel;

    public virtual void Awake()
    {
        // Defaults to the first aircraft when nothing was saved. The index also selects from
        // nombre and personajes, so it must stay below their lengths.
        personajeActual = PlayerPrefs.GetInt("avion", 0);
        nPersonajes = personajes.Length;
        escribirDescripcion();
        // The camera's AudioSource is enabled through a late-bound property set, when
        // "sonidoActivo" is 1 or absent.
        if (PlayerPrefs.GetInt("sonidoActivo", 1) == 1)
        {
            var component = Camera.main.GetComponent(typeof(AudioSource));
            Boo.Lang.Runtime.RuntimeServices.SetProperty(component, "enabled", true);
        }
    }

    public virtual void OnGUI()
    {
        GUI.Box(
            new Rect(
                Screen.width / 2 - 290,
                40f,
                nombre[personajeActual].width,
                nombre[personajeActual].height
            ),
            nombre[personajeActual],
            GUIStyle.none
        );
        // The arrows wrap around: left from 0 goes to the last aircraft, and right from the last
        // goes to 0. Each change reloads baselines and stored levels through escribirDescripcion.
        if (GUI.Button(new Rect(10f, Screen.height - 60, 50f, 30f), flechaIzq))
        {
            personajeActual--;
            if (personajeActual < 0)
            {
                personajeActual = nPersonajes - 1;
            }
            escribirDescripcion();
        }
        if (
            GUI.Button(
                new Rect(Screen.width - 60, Screen.height - 60, 50f, 30f),
                flechaDer
            )
        )
        {
            personajeActual++;
            if (personajeActual >= nPersonajes)
            {
                personajeActual = 0;
            }
            escribirDescripcion();
        }
        if (
            GUI.Button(
                new Rect(Screen.width / 2 - 100, Screen.height - 60, 200f, 30f),
                "Select Aircraft"
            )
        )
        {
            // The index is saved before the two by-name calls and the scene load. Both calls look
            // up a component "obtenerVariables" on a GameObject named ".ObtenerVariables". That
            // object must exist in the scene, or GameObject.Find returns null and the lookup
            // throws.
            PlayerPrefs.SetInt("avion", personajeActual);
            UnityScript.Lang.UnityRuntimeServices.Invoke(
                GameObject.Find(".ObtenerVariables").GetComponent("obtenerVariables"),
                "almacenarParametrosJuego",
                new object[0],
                typeof(MonoBehaviour)
            );
            UnityScript.Lang.UnityRuntimeServices.Invoke(
                GameObject.Find(".ObtenerVariables").GetComponent("obtenerVariables"),
                "actualizarPuntos",
                new object[0],
                typeof(MonoBehaviour)
            );
            Application.LoadLevel(escenaSiguiente);
        }
        // Price is (level − (baseline − 1)) × 50, with obtenerValor supplying baseline − 1. With
        // baseline 3 and level 5, that is (5 − 2) × 50 = 150, and the first step above baseline
        // costs 50. The button comes first in the condition, so it is drawn on every pass. A
        // purchase then needs enough points and a stored level below 20, which makes 20 the top
        // level.
        if (
            GUI.Button(
                    new Rect(Screen.width / 2 + 215, 82f, 50f, 20f),
                    ((ataque - obtenerValor(personajeActual, 0)) * 50)
                        + "pts"
            )
            && PlayerPrefs.GetInt("points", 0)
                >= (ataque - obtenerValor(personajeActual, 0)) * 50
            && PlayerPrefs.GetInt("ataque" + (personajeActual + 1))
                < 20
        )
        {
            // Raises the stored level by one and deducts the price shown on the button. That price
            // comes from the ataque field as read before this purchase.
            PlayerPrefs.SetInt(
                "ataque" + (personajeActual + 1),
                PlayerPrefs.GetInt("ataque" + (personajeActual + 1))
                    + 1
            );
            PlayerPrefs.SetInt(
                "points",
                PlayerPrefs.GetInt("points", 0)
                    - ((ataque - obtenerValor(personajeActual, 0))
                        * 50)
            );
        }
        // Same scheme for defensa, stat index 1, 50 points per step.
        if (
            GUI.Button(
                    new Rect(Screen.width / 2 + 215, 103f, 50f, 20f),
                    ((defensa - obtenerValor(personajeActual, 1)) * 50)
                        + "pts"
            )
            && PlayerPrefs.GetInt("points", 0)
                >= (defensa - obtenerValor(personajeActual, 1)) * 50
            && PlayerPrefs.GetInt("defensa" + (personajeActual + 1))
                < 20
        )
        {
            PlayerPrefs.SetInt(
                "defensa" + (personajeActual + 1),
                PlayerPrefs.GetInt("defensa" + (personajeActual + 1))
                    + 1
            );
            PlayerPrefs.SetInt(
                "points",
                PlayerPrefs.GetInt("points", 0)
                    - ((defensa - obtenerValor(personajeActual, 1))
                        * 50)
            );
        }
        // Same scheme for energia, stat index 2, 40 points per step.
        if (
            GUI.Button(
                    new Rect(Screen.width / 2 + 215, 125f, 50f, 20f),
                    ((energia - obtenerValor(personajeActual, 2)) * 40)
                        + "pts"
            )
            && PlayerPrefs.GetInt("points", 0)
                >= (energia - obtenerValor(personajeActual, 2)) * 40
            && PlayerPrefs.GetInt("energia" + (personajeActual + 1))
                < 20
        )
        {
            PlayerPrefs.SetInt(
                "energia" + (personajeActual + 1),
                PlayerPrefs.GetInt("energia" + (personajeActual + 1))
                    + 1
            );
            PlayerPrefs.SetInt(
                "points",
                PlayerPrefs.GetInt("points", 0)
                    - ((energia - obtenerValor(personajeActual, 2)) * 40)
            );
        }
        // Same scheme for velocidad, stat index 3, 40 points per step.
        if (
            GUI.Button(
                    new Rect(Screen.width / 2 + 215, 146f, 50f, 20f),
                    ((velocidad - obtenerValor(personajeActual, 3)) * 40)
                        + "pts"
            )
            && PlayerPrefs.GetInt("points", 0)
                >= (velocidad - obtenerValor(personajeActual, 3)) * 40
            && PlayerPrefs.GetInt(
                "velocidad" + (personajeActual + 1)
            ) < 20
        )
        {
            PlayerPrefs.SetInt(
                "velocidad" + (personajeActual + 1),
                PlayerPrefs.GetInt("velocidad" + (personajeActual + 1))
                    + 1
            );
            PlayerPrefs.SetInt(
                "points",
                PlayerPrefs.GetInt("points", 0)
                    - ((velocidad - obtenerValor(personajeActual, 3))
                        * 40)
            );
        }
        // Same scheme for machinegunNivel, stat index 4, 50 points per step.
        if (
            GUI.Button(
                    new Rect(Screen.width / 2 + 215, 179f, 50f, 20f),
                    ((machinegunNivel - obtenerValor(personajeActual, 4)) * 50)
                        + "pts"
            )
            && PlayerPrefs.GetInt("points", 0)
                >= (machinegunNivel - obtenerValor(personajeActual, 4)) * 50
            && PlayerPrefs.GetInt(
                "machinegunNivel" + (personajeActual + 1)
            ) < 20
        )
        {
            PlayerPrefs.SetInt(
                "machinegunNivel" + (personajeActual + 1),
                PlayerPrefs.GetInt("machinegunNivel" + (personajeActual + 1))
                    + 1
            );
            PlayerPrefs.SetInt(
                "points",
                PlayerPrefs.GetInt("points", 0)
                    - ((machinegunNivel - obtenerValor(personajeActual, 4))
                        * 50)
            );
        }
        // missileNivel, stat index 5, costs 70 per step. With baseline 2 and level 4, that is (4 −
        // 1) × 70 = 210 points.
        if (
            GUI.Button(
                    new Rect(Screen.width / 2 + 215, 200f, 50f, 20f),
                    ((missileNivel - obtenerValor(personajeActual, 5)) * 70)
                        + "pts"
            )
            && PlayerPrefs.GetInt("points", 0)
                >= (missileNivel - obtenerValor(personajeActual, 5)) * 70
            && PlayerPrefs.GetInt(
                "missileNivel" + (personajeActual + 1)
            ) < 20
        )
        {
            PlayerPrefs.SetInt(
                "missileNivel" + (personajeActual + 1),
                PlayerPrefs.GetInt("missileNivel" + (personajeActual + 1))
                    + 1
            );
            PlayerPrefs.SetInt(
                "points",
                PlayerPrefs.GetInt("points", 0)
                    - ((missileNivel - obtenerValor(personajeActual, 5))
                        * 70)
            );
        }
        // Bar width scales level 20 to 300 pixels using integer math, so level 7 gives 2100 / 20 =
        // 105. The fields are refreshed by actualizarIndicadores after the bars are set. A
        // purchase made in this pass therefore appears on the bars and prices in the next OnGUI
        // pass.
        Rect pixelInset = barraAtaque.guiTexture.pixelInset;
        pixelInset.width = 300 * ataque / 20;
        barraAtaque.guiTexture.pixelInset = pixelInset;
        pixelInset = barraDefensa.guiTexture.pixelInset;
        pixelInset.width = 300 * defensa / 20;
        barraDefensa.guiTexture.pixelInset = pixelInset;
        pixelInset = barraEnergia.guiTexture.pixelInset;
        pixelInset.width = 300 * energia / 20;
        barraEnergia.guiTexture.pixelInset = pixelInset;
        pixelInset = barraVelocidad.guiTexture.pixelInset;
        pixelInset.width = 300 * velocidad / 20;
        barraVelocidad.guiTexture.pixelInset = pixelInset;
        pixelInset = barraMachinegun.guiTexture.pixelInset;
        pixelInset.width = 300 * machinegunNivel / 20;
        barraMachinegun.guiTexture.pixelInset = pixelInset;
        pixelInset = barraMisil.guiTexture.pixelInset;
        pixelInset.width = 300 * missileNivel / 20;
        barraMisil.guiTexture.pixelInset = pixelInset;
        actualizarIndicadores();
        textoPoints.guiText.text = "You have "
            + PlayerPrefs.GetInt("points", 0) + " points.";
        // Extra missiles cost a flat 30 points with no upper limit. The second GUIContent string
        // is the tooltip shown by the label at the end of OnGUI.
        if (
            GUI.Button(
                    new Rect(Screen.width - 85, Screen.height - 205, 50f, 20f),
                    new GUIContent(
                        "30pts",
                        "Get an extra missile in your next mission. You currently have "
                            + PlayerPrefs.GetInt("missileAmmo") + " missile."
                    )
            )
            && PlayerPrefs.GetInt("points", 0) >= 30
        )
        {
            PlayerPrefs.SetInt(
                "missileAmmo",
                PlayerPrefs.GetInt("missileAmmo") + 1
            );
            PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points", 0) - 30);
        }
        // The stock check comes first, so the button disappears once "machineguns" reaches 3. A
        // missing key reads 0 in this check but 1 when adding, so the first purchase stores 2.
        if (
            PlayerPrefs.GetInt("machineguns") < 3
            && GUI.Button(
                new Rect(Screen.width - 85, Screen.height - 180, 50f, 20f),
                new GUIContent(
                    "500pts",
                    "Get an extra machinegun for any of your aircrafts. Maximun 3 in total."
                )
            )
            && PlayerPrefs.GetInt("points", 0) >= 500
        )
        {
            PlayerPrefs.SetInt(
                "machineguns",
                PlayerPrefs.GetInt("machineguns", 1) + 1
            );
            PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points", 0) - 500);
        }
        // Radar, detector and controlFacil are one-time unlocks. Each button is hidden once its
        // flag is 1.
        if (
            PlayerPrefs.GetInt("radar") == 0
            && GUI.Button(
                new Rect(Screen.width - 85, Screen.height - 155, 50f, 20f),
                new GUIContent(
                    "300pts",
                    "This item shows you a radar with all your enemies and objective buildings. Very handy!"
                )
            )
            && PlayerPrefs.GetInt("points", 0) >= 300
        )
        {
            PlayerPrefs.SetInt("radar", 1);
            PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points", 0) - 300);
        }
        if (
            PlayerPrefs.GetInt("detector") == 0
            && GUI.Button(
                new Rect(Screen.width - 85, Screen.height - 130, 50f, 20f),
                new GUIContent(
                    "400pts",
                    "This item make a noise every time you have a enemy missile in your tail. It also shows you a back camera where you can spot it."
                )
            )
            && PlayerPrefs.GetInt("points", 0) >= 400
        )
        {
            PlayerPrefs.SetInt("detector", 1);
            PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points", 0) - 400);
        }
        if (
            PlayerPrefs.GetInt("controlFacil") == 0
            && GUI.Button(
                new Rect(Screen.width - 85, Screen.height - 105, 50f, 20f),
                new GUIContent(
                    "400pts",
                    "This enable you to use the advance air control by pressing 'c' and return to your normal control pressing 'c' again. This control is very useful on an air fight."
                )
            )
            && PlayerPrefs.GetInt("points", 0) >= 400
        )
        {
            PlayerPrefs.SetInt("controlFacil", 1);
            PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points", 0) - 400);
        }
        GUI.Label(new Rect(10f, 0f, 400f, 50f), GUI.tooltip);
    }

    /// <summary>
    /// Returns baseline − 1 for stat parametro, so an aircraft sitting at its baseline pays for
    /// exactly one step. The baseline array is chosen from personajeActual.
    /// </summary>
    public virtual int obtenerValor(int avion, int parametro)
    {
        int[] iniciales = inicialesAvion1;
        if (personajeActual == 1)
        {
            iniciales = inicialesAvion2;
        }
        else
        {
            if (personajeActual == 2)
            {
                iniciales = inicialesAvion3;
            }
        }
        return iniciales[parametro] - 1;
    }

    /// <summary>
    /// Reloads all six fields from the selected aircraft's stored keys. A missing key reads 0.
    /// </summary>
    public virtual void actualizarIndicadores()
    {
        ataque = PlayerPrefs.GetInt("ataque" + (personajeActual + 1));
        defensa = PlayerPrefs.GetInt("defensa" + (personajeActual + 1));
        energia = PlayerPrefs.GetInt("energia" + (personajeActual + 1));
        velocidad = PlayerPrefs.GetInt(
            "velocidad" + (personajeActual + 1)
        );
        machinegunNivel = PlayerPrefs.GetInt(
            "machinegunNivel" + (personajeActual + 1)
        );
        missileNivel = PlayerPrefs.GetInt(
            "missileNivel" + (personajeActual + 1)
        );
    }

    /// <summary>
    /// Sets the fields to the selected aircraft's baselines, then writes back each stored level as
    /// the larger of baseline and stored value. A stored level therefore never sits below its
    /// baseline, and a first visit creates the keys. With baseline 3 and nothing stored (read as
    /// 0), it stores 3; if 6 is stored, it keeps 6. actualizarIndicadores then replaces the
    /// baselines in the fields with the stored levels.
    /// </summary>
    public virtual void escribirDescripcion()
    {
        int[] iniciales = inicialesAvion1;
        if (personajeActual == 1)
        {
            iniciales = inicialesAvion2;
        }
        else
        {
            if (personajeActual == 2)
            {
                iniciales = inicialesAvion3;
            }
        }
        ataque = iniciales[0];
        defensa = iniciales[1];
        energia = iniciales[2];
        velocidad = iniciales[3];
        machinegunNivel = iniciales[4];
        missileNivel = iniciales[5];
        PlayerPrefs.SetInt(
            "ataque" + (personajeActual + 1),
            Mathf.Max(
                ataque,
                PlayerPrefs.GetInt("ataque" + (personajeActual + 1))
            )
        );
        PlayerPrefs.SetInt(
            "defensa" + (personajeActual + 1),
            Mathf.Max(
                defensa,
                PlayerPrefs.GetInt("defensa" + (personajeActual + 1))
            )
        );
        PlayerPrefs.SetInt(
            "energia" + (personajeActual + 1),
            Mathf.Max(
                energia,
                PlayerPrefs.GetInt("energia" + (personajeActual + 1))
            )
        );
        PlayerPrefs.SetInt(
            "velocidad" + (personajeActual + 1),
            Mathf.Max(
                velocidad,
                PlayerPrefs.GetInt(
                    "velocidad" + (personajeActual + 1)
                )
            )
        );
        PlayerPrefs.SetInt(
            "machinegunNivel" + (personajeActual + 1),
            Mathf.Max(
                machinegunNivel,
                PlayerPrefs.GetInt(
                    "machinegunNivel" + (personajeActual + 1)
                )
            )
        );
        PlayerPrefs.SetInt(
            "missileNivel" + (personajeActual + 1),
            Mathf.Max(
                missileNivel,
                PlayerPrefs.GetInt(
                    "missileNivel" + (personajeActual + 1)
                )
            )
        );
        actualizarIndicadores();
    }

    public virtual void Update()
    {
        // Only x changes. Each frame covers 4 × deltaTime of the remaining gap, about 7% at 60
        // fps, so the view eases toward the selected aircraft's model.
        float posicionX = Mathf.Lerp(
            transform.position.x,
            personajes[personajeActual].position.x,
            4 * Time.deltaTime
        );
        Vector3 position = transform.position;
        position.x = posicionX;
        transform.position = position;
    }
}
