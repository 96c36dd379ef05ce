/*
 * Keeps a GUITexture laid out for the current window by comparing the screen with a 600 by 450
 * reference size. Awake stores the starting pixel inset, and LateUpdate rebuilds the inset each
 * frame from those stored values, so the scaling never compounds.
 */
using UnityEngine;

[System.Serializable]
public class manejoFullscreen : MonoBehaviour {
    public bool escalarX, escalarY;
    private int x_inicial, y_inicial, ancho_inicial, alto_inicial;
    private float esc_x = 1, esc_y = 1;
	// Use this for initialization
    public virtual void Awake () {
        x_inicial = (int)guiTexture.pixelInset.x;
        y_inicial = (int)guiTexture.pixelInset.y;
        ancho_inicial = (int)guiTexture.pixelInset.width;
        alto_inicial = (int)guiTexture.pixelInset.height;
	}
	
	// Update is called once per frame
    public virtual void LateUpdate () {
        esc_x = (float)Screen.width/(float)600;
        esc_y = (float)Screen.height/(float)450;

        int t;
        int x;

        // Each flag scales the size and position on its own axis, and the two can be combined. An
        // axis whose flag is off keeps the inset it had in Awake.
        if(escalarX || escalarY){
            if(escalarX){
                Rect inset = guiTexture.pixelInset;
                inset.width = ancho_inicial * esc_x;
                guiTexture.pixelInset = inset;
                inset = guiTexture.pixelInset;
                inset.x = x_inicial * esc_x;
                guiTexture.pixelInset = inset;
            }
            if(escalarY){
                Rect inset = guiTexture.pixelInset;
                inset.height = alto_inicial * esc_y;
                guiTexture.pixelInset = inset;
                inset = guiTexture.pixelInset;
                inset.y = y_inicial * esc_y;
                guiTexture.pixelInset = inset;
            }
        }
        else{
            // With neither flag set, the size stays fixed and only the position moves by half the
            // size growth, with a sign that follows the start position. At 1200 wide, x 100 and
            // width 50 give 200 + 25 = 225, and x -150 gives -300 - 25 = -325.
            t = 1;
            if(x_inicial<0){		
                t = -1;
            }
            Rect inset = guiTexture.pixelInset;
            inset.x = x_inicial*esc_x + t*(ancho_inicial*esc_x - ancho_inicial)/2;
            guiTexture.pixelInset = inset;

            x = 1;
            if(y_inicial<0){		
                x = -1;
            }
            inset = guiTexture.pixelInset;
            inset.y = y_inicial*esc_y + x*(alto_inicial*esc_y - alto_inicial)/2;
            guiTexture.pixelInset = inset;
        }
    }
}
