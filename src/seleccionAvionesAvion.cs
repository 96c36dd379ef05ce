/*
 * Tints one aircraft model on the selection screen and makes it hover. Awake picks a colour from
 * avion, paints the listed child parts and records the start position. Update then eases the model
 * toward a random point near that start, choosing a new point periodically.
 */
using System;
using UnityEngine;

[Serializable]
public class seleccionAvionesAvion : MonoBehaviour
{
    public float anguloSmooth;

    private Vector3 vectorInicial = default(Vector3);

    public Vector3 vectorRandom = default(Vector3);

    private int ciclo;

    public int avion;

    public seleccionAvionesAvion()
    {
        anguloSmooth = 0.01f;
    }

    public virtual void Awake()
    {
        // avion values 1, 2 and 3 get their own colours; any other value keeps this one.
        Color color = new Color(0.183f, 0.402f, 0.648f);
        if (avion == 1)
        {
            color = new Color(0.39f, 0.546f, 0.277f);
        }
        else if (avion == 2)
        {
            color = new Color(0.433f, 0.117f, 0.085f);
        }
        else if (avion == 3)
        {
            color = new Color(1f, 1f, 0.4f);
        }
        // Parts with two materials get both tinted. Every path must exist under this transform,
        // including the trailing space in "HornRudd ".
        transform.Find("GameObject/HornWing").renderer.materials[0].color = color;
        transform.Find("GameObject/HornWing").renderer.materials[1].color = color;
        transform.Find("GameObject/HornRfl3").renderer.materials[0].color = color;
        transform.Find("GameObject/HornRfl3").renderer.materials[1].color = color;
        transform.Find("GameObject/HornLfl2").renderer.materials[0].color = color;
        transform.Find("GameObject/HornLfl2").renderer.materials[1].color = color;
        transform.Find("GameObject/HornCono").renderer.material.color = color;
        transform.Find("GameObject/HornCon2").renderer.material.color = color;
        transform.Find("GameObject/HornLfl20").renderer.materials[0].color = color;
        transform.Find("GameObject/HornLfl20").renderer.materials[1].color = color;
        transform.Find("GameObject/HornLfl3").renderer.materials[0].color = color;
        transform.Find("GameObject/HornLfl3").renderer.materials[1].color = color;
        transform.Find("GameObject/HornRudd ").renderer.material.color = color;
        transform.Find("GameObject/HornRRud").renderer.material.color = color;
        transform.Find("GameObject/HornLRud").renderer.material.color = color;
        transform.Find("GameObject/HornFus2").renderer.material.color = color;
        transform.Find("GameObject/HornEsta").renderer.materials[0].color = color;
        transform.Find("GameObject/HornEsta").renderer.materials[1].color = color;
        // Recorded after tinting and before any movement, so the drift stays centred on the placed
        // position.
        vectorInicial = transform.position;
    }

    public virtual void Update()
    {
        // A new drift target is picked every 30 frames, within ±1.3 on x and y around the start
        // position, at the start z.
        ciclo++;
        if (ciclo % 30 == 0)
        {
            vectorRandom = vectorInicial + new Vector3(
                UnityEngine.Random.Range(-1.3f, 1.3f),
                UnityEngine.Random.Range(-1.3f, 1.3f),
                0f
            );
        }
        // A factor of 0.1 × deltaTime covers about 0.17% of the gap per frame at 60 fps, so the
        // motion is slow. Before the first pick at frame 30, the target is whatever vectorRandom
        // holds, which is zero unless set in the Inspector.
        transform.position = Vector3.Lerp(
            transform.position,
            vectorRandom,
            0.1f * Time.deltaTime
        );
    }
}
