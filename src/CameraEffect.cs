/*
 * Draws one textured quad with mat after the camera renders, using normalized screen coordinates
 * from 0 to 1 on both axes. WinDir places it as a strip along the bottom, right, top or left edge,
 * and None draws nothing. AnimationEvent fades mat's alpha and then sets WinDir back to None.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour
{
    public Material mat;
    public enum WinDirection
    {
        None,
        Self,
        Right,
        Top,
        Left
    }
    public WinDirection WinDir = WinDirection.None;

	void Start () {
	
	}
	void OnPostRender()
	{
		if(!mat)
			return;
		GL.PushMatrix();
		mat.SetPass(0);
		GL.LoadOrtho();
		if(WinDir == WinDirection.Self){
			// Screen.width/4 is integer division. The strip height is a quarter of the width,
			// expressed as a fraction of the height: for example, 1280x720 gives 320/720 ≈ 0.444.
			float tp = (Screen.width/4);
			tp = tp/Screen.height;
			GL.Begin(GL.QUADS);
			GL.TexCoord2(0,0);
			GL.Vertex3(0,0,0);
			GL.TexCoord2(0,1);
			GL.Vertex3(0,tp, 0);
			GL.TexCoord2(1,1);
			GL.Vertex3(1,tp, 0);
			GL.TexCoord2(1,0);
			GL.Vertex3(1,0,0);
			GL.End();
		}else if(WinDir == WinDirection.Right){
			float tp = 0;
			float r = (float)Screen.width/(float)Screen.height;
			// Screens with aspect 1.6 or more get a strip half the screen height wide, and other
			// screens a quarter. For example, 1280x720 (r≈1.78) gives 360/1280 = 0.28125, so the
			// quad spans x from 0.71875 to 1.
			if(r >= 1.6f){
				tp = Screen.height/2;
			}else{
				tp = Screen.height/4;
			}
			tp = tp/Screen.width;
			GL.Begin(GL.QUADS);
			// Texture coordinates are rotated against the vertices, so the texture's u axis runs
			// along the vertical strip.
			GL.TexCoord2(0,1);
			GL.Vertex3(1-tp,0,0);
			GL.TexCoord2(1,1);
			GL.Vertex3(1-tp, 1, 0);
			GL.TexCoord2(1,0);
			GL.Vertex3(1,1,0);
			GL.TexCoord2(0,0);
			GL.Vertex3(1,0,0);
			GL.End();
		}else if(WinDir == WinDirection.Top){
			float tp = (Screen.width/4);
			tp = tp/Screen.height;
			GL.Begin(GL.QUADS);
			GL.TexCoord2(1,1);
			GL.Vertex3(0,1-tp,0);
			GL.TexCoord2(1,0);
			GL.Vertex3(0, 1, 0);
			GL.TexCoord2(0,0);
			GL.Vertex3(1,1,0);
			GL.TexCoord2(0,1);
			GL.Vertex3(1,1-tp,0);
			GL.End();
		}else if(WinDir == WinDirection.Left){
			float tp = 0;
			float r = (float)Screen.width/(float)Screen.height;
			if(r >= 1.6f){
				tp = Screen.height/2;
			}else{
				tp = Screen.height/4;
			}
			tp = tp/Screen.width;
			GL.Begin(GL.QUADS);
			GL.TexCoord2(1,0);
			GL.Vertex3(0,0,0);
			GL.TexCoord2(0,0);
			GL.Vertex3(0, 1, 0);
			GL.TexCoord2(0,1);
			GL.Vertex3(tp,1,0);
			GL.TexCoord2(1,1);
			GL.Vertex3(tp,0,0);
			GL.End();
		}
		
		GL.PopMatrix();
	}
}
