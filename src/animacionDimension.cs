/*
 * Animates a GUITexture's pixel inset into place after a delay, with the effect chosen by tipo.
 * Awake saves the inset's original width, height, x and y, then moves the inset to a starting
 * state. Once wait has run below zero, Update eases the inset back toward those saved values each
 * frame by the fraction rate. A tipo of 1 becomes 2 when it arrives, and the texture then swings
 * left and right without end.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class animacionDimension : MonoBehaviour
{
	/// <summary>
	/// This is the fraction of the remaining gap closed each frame, so larger values arrive faster.
	/// </summary>
	public float rate;

	public int tipo;

	public float wait;

	private object ancho;

	private object alto;

	private object centro;

	private object altura;

	public int moverder;

	public int moverizq;

	private int x_inicial;

	private int y_inicial;

	private bool adelante;

	public animacionDimension()
	{
		rate = 0.1f;
		moverder = 200;
		adelante = true;
	}

	public virtual void Awake()
	{
		ancho = this.guiTexture.pixelInset.width;
		alto = this.guiTexture.pixelInset.height;
		centro = this.guiTexture.pixelInset.x;
		altura = this.guiTexture.pixelInset.y;
		y_inicial = RuntimeServices.UnboxInt32(altura);
		x_inicial = RuntimeServices.UnboxInt32(centro);
		UnityEngine.Rect inset;
		object inicioY;
		// Case 0 collapses the inset to a zero-size point at x 0. Case 1 drops it below the
		// screen, and case 3 zeroes only the width. Any other tipo, including 2, starts where it
		// was placed.
		switch (tipo)
		{
			case 0:
				inset = this.guiTexture.pixelInset;
				inset.width = 0;
				this.guiTexture.pixelInset = inset;
				inset = this.guiTexture.pixelInset;
				inset.height = 0;
				this.guiTexture.pixelInset = inset;
				inset = this.guiTexture.pixelInset;
				inset.x = 0;
				this.guiTexture.pixelInset = inset;
				break;
			case 1:
				// The start y is -450 minus the height, so a height of 60 gives -510 and the whole
				// texture sits below that line.
				inicioY = RuntimeServices.InvokeBinaryOperator("op_Subtraction", -450, alto);
				inset = this.guiTexture.pixelInset;
				inset.y = RuntimeServices.UnboxSingle(inicioY);
				this.guiTexture.pixelInset = inset;
				break;
			case 3:
				inset = this.guiTexture.pixelInset;
				inset.width = 0;
				this.guiTexture.pixelInset = inset;
				break;
			default:
				break;
		}
	}

	public virtual void Update()
	{
		// The targets are restored from the integer copies every frame, so the saved starting
		// position stays the goal.
		centro = x_inicial;
		altura = y_inicial;
		// wait counts down in seconds, and nothing moves until it drops below zero.
		wait -= Time.deltaTime;
		if (!(wait >= 0))
		{
			UnityEngine.Rect inset;
			object nuevoX;
			switch (tipo)
			{
				case 0:
					inset = this.guiTexture.pixelInset;
					// Lerp closes the fraction rate of the gap per frame, so with rate 0.1 a width
					// of 0 heading to 100 becomes 10, then 19, then 27.1. It approaches the target
					// without exactly reaching it, and the speed depends on the frame rate.
					inset.width = Mathf.Lerp(inset.width, RuntimeServices.UnboxSingle(ancho), rate);
					this.guiTexture.pixelInset = inset;
					inset = this.guiTexture.pixelInset;
					inset.height = Mathf.Lerp(inset.height, RuntimeServices.UnboxSingle(alto), rate);
					this.guiTexture.pixelInset = inset;
					inset = this.guiTexture.pixelInset;
					inset.x = Mathf.Lerp(inset.x, RuntimeServices.UnboxSingle(centro), rate);
					this.guiTexture.pixelInset = inset;
					break;
				case 1:
					inset = this.guiTexture.pixelInset;
					inset.y = Mathf.Lerp(inset.y, RuntimeServices.UnboxSingle(altura), rate);
					this.guiTexture.pixelInset = inset;
					// Because Lerp only approaches its target, arrival counts as y passing the
					// saved y minus 10. From then on tipo 2 takes over.
					if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", this.guiTexture.pixelInset.y, RuntimeServices.InvokeBinaryOperator("op_Subtraction", altura, 10))))
					{
						tipo = 2;
					}
					break;
				case 2:
					// The texture moves toward moverder while adelante is set and toward moverizq
					// otherwise, at a fixed 0.1 that ignores rate.
					if (adelante)
					{
						inset = this.guiTexture.pixelInset;
						inset.x = Mathf.Lerp(inset.x, moverder, 0.1f);
						this.guiTexture.pixelInset = inset;
					}
					else
					{
						inset = this.guiTexture.pixelInset;
						inset.x = Mathf.Lerp(inset.x, moverizq, 0.1f);
						this.guiTexture.pixelInset = inset;
					}
					if (adelante)
					{
						// Direction flips once x is within 1 pixel of the current end, for example
						// above 199 when moverder is 200.
						if (!(this.guiTexture.pixelInset.x <= moverder - 1))
						{
							adelante = false;
						}
					}
					if (!adelante)
					{
						if (!(this.guiTexture.pixelInset.x >= moverizq + 1))
						{
							adelante = true;
						}
					}
					break;
				case 3:
					inset = this.guiTexture.pixelInset;
					inset.width = Mathf.Lerp(inset.width, RuntimeServices.UnboxSingle(ancho), rate);
					this.guiTexture.pixelInset = inset;
					// This keeps the texture centred on its original middle while it widens: x =
					// centro - width/2 + ancho/2. With ancho 100 and centro 50, a width of 40
					// gives x 80 and the full width gives x 50.
					nuevoX = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Subtraction", centro, (object)(this.guiTexture.pixelInset.width / 2)), RuntimeServices.InvokeBinaryOperator("op_Division", ancho, 2));
					inset = this.guiTexture.pixelInset;
					inset.x = RuntimeServices.UnboxSingle(nuevoX);
					this.guiTexture.pixelInset = inset;
					break;
				default:
					break;
			}
		}
	}

	public virtual void Main()
	{
	}
}
