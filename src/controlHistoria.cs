/*
 * Shows a story one panel at a time. The current panel's description is typed out, a Next button
 * moves to the next panel and starts its animation, and on the last panel the button loads
 * escenaSiguiente. OnGUI and mostrarTexto share the panel index and the typing progress.
 */
using System;
using UnityEngine;

[Serializable]
public class controlHistoria : MonoBehaviour
{
    public GUITexture[] vinetas;

    public string[] descripcionVineta;

    public GUIText descripcion;

    public int nVinetas;

    public int vinetaActual;

    public string escenaSiguiente;

    private int indiceTexto;

    private string textoActual;

    public controlHistoria()
    {
        textoActual = string.Empty;
    }

    public virtual void Awake()
    {
        nVinetas = vinetas.Length;
        mostrarVineta();
    }

    public virtual void OnGUI()
    {
        // This runs on every OnGUI call, so the text grows one step per call, not per frame.
        // descripcionVineta needs an entry for each panel.
        mostrarTexto(
            descripcion,
            descripcionVineta[vinetaActual],
            4
        );
        if (vinetaActual < nVinetas - 1)
        {
            if (
                GUI.Button(
                    new Rect(Screen.width - 130, Screen.height - 60, 100f, 30f),
                    "Next"
                )
            )
            {
                vinetaActual++;
                // Resetting here restarts the typing even when the next panel has the same text,
                // because mostrarTexto would otherwise keep counting.
                indiceTexto = 0;
                mostrarVineta();
            }
        }
        else if (
            GUI.Button(
                new Rect(Screen.width - 130, Screen.height - 60, 100f, 30f),
                "Next Scene"
            )
        )
        {
            Application.LoadLevel(escenaSiguiente);
        }
    }

    public virtual void mostrarTexto(GUIText textoGUI, string texto, int lentitud)
    {
        if (textoActual != texto)
        {
            textoActual = texto;
            indiceTexto = 0;
        }
        else
        {
            indiceTexto++;
        }
        // The cap keeps Substring in range. For "Hello" with lentitud 4 the count stops at 20,
        // showing 20/4 = 5 characters. At count 9 it shows 9/4 = 2, "He".
        if (indiceTexto > texto.Length * lentitud)
        {
            indiceTexto = texto.Length * lentitud;
        }
        textoGUI.text = texto.Substring(
            0,
            indiceTexto / lentitud
        );
    }

    public virtual void mostrarVineta()
    {
        var component = vinetas[vinetaActual].GetComponent("animacionDimension");
        Boo.Lang.Runtime.RuntimeServices.SetProperty(component, "enabled", true);
    }

    public virtual void Update()
    {
    }
}
