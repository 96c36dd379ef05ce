/*
 * Runs the pilot selection screen as a carousel: the pilot models sit on a circle, and the
 * selected one is turned to the front slot. Awake restores the saved pilot and snaps each model to
 * its slot. Update eases them toward the slots for the current selection. OnGUI changes the
 * selection, shows its name and description, and saves it before loading the "seleccionAvion"
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
public class seleccionPersonaje : MonoBehaviour
{
    public Transform[] personajes;

    public string[] descripcionPersonaje;

    public Texture[] nombre;

    public GUIText descripcionTexto;

    private int nPersonajes;

    public float radio;

    public Texture flechaIzq;

    public Texture flechaDer;

    private int personajeActual;

    public seleccionPersonaje()
    {
        radio = 5f;
    }

    public virtual void Awake()
    {
        // Defaults to the first pilot. The saved index also selects from nombre and
        // descripcionPersonaje, so those arrays need an entry per pilot.
        personajeActual = PlayerPrefs.GetInt("personaje", 0);
        nPersonajes = personajes.Length;
        // Pilots are placed on a circle of radius radio in the XZ plane with y unchanged. Slot i
        // sits at angle (i+1)*360/n - (2*current-1)*180/n degrees. 0.017444445 converts degrees to
        // radians. With n=3, slot current is at 180° = (0, -radio), which faces the camera.
        // Integer division shifts the angles slightly when n doesn't divide 360.
        int ultimo = nPersonajes - 1;
        int i = 0;
        while (true)
        {
            if (i > ultimo)
            {
                escribirDescripcion();
                break;
            }
            // With n = 3 and pilot 0 selected, slot 1 gets 240 + 60 = 300°. That gives x =
            // radio·sin 300° ≈ −0.87·radio and z = radio·cos 300° = 0.5·radio.
            personajes[i].position = new Vector3(
                radio
                    * Mathf.Sin(
                        (
                            (i + 1) * 360 / nPersonajes
                                - (2 * personajeActual - 1) * 180 / nPersonajes
                        ) * 0.017444445f
                    ),
                personajes[i].position.y,
                radio
                    * Mathf.Cos(
                        (
                            (i + 1) * 360 / nPersonajes
                                - (2 * personajeActual - 1) * 180 / nPersonajes
                        ) * 0.017444445f
                    )
            );
            i++;
        }
    }

    public virtual void Update()
    {
        int ultimo = nPersonajes - 1;
        for (int i = 0; i <= ultimo; i++)
        {
            // Each slot uses the same formula as Awake. A change of personajeActual by one shifts
            // every target by about 360/n degrees.
            float x = radio
                * Mathf.Sin(
                    (
                        (i + 1) * 360 / nPersonajes
                            - (2 * personajeActual - 1) * 180 / nPersonajes
                    ) * 0.017444445f
                );
            Vector3 position = personajes[i].position;
            Vector3 destino = new Vector3(
                x,
                position.y,
                radio
                    * Mathf.Cos(
                        (
                            (i + 1) * 360 / nPersonajes
                                - (2 * personajeActual - 1) * 180 / nPersonajes
                        ) * 0.017444445f
                    )
            );
            // Positions are blended along a straight line, not around the arc, covering 4 ×
            // deltaTime of the gap per frame. Pilots therefore cut across the circle while the
            // carousel turns.
            personajes[i].position = Vector3.Lerp(
                personajes[i].position,
                destino,
                4 * Time.deltaTime
            );
        }
    }

    public virtual void OnGUI()
    {
        GUI.Box(
            new Rect(
                0f,
                0f,
                nombre[personajeActual].width,
                nombre[personajeActual].height
            ),
            nombre[personajeActual],
            GUIStyle.none
        );
        // The arrows wrap around at both ends and update the description text. The models follow
        // through Update.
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
                "Select Pilot"
            )
        )
        {
            PlayerPrefs.SetInt("personaje", personajeActual);
            Application.LoadLevel("seleccionAvion");
        }
    }

    public virtual void escribirDescripcion()
    {
        // Shows the text for the current index, so descripcionPersonaje needs as many entries as
        // there are pilots.
        descripcionTexto.guiText.text = descripcionPersonaje[personajeActual];
    }
}
