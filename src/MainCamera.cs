/*
 * Adapts the UI scale and the camera viewport whenever the screen size changes, in the editor as
 * well. Screens whose height is at most 1.5 times the width use the taller reference, match height
 * and get the camera letterboxed to 16:9. Taller screens match width and use the full viewport.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MainCamera : MonoBehaviour
{
    [HideInInspector]
	public Camera c;
    public static readonly Vector2 REFERENCE_RESOlUTION_DEFAULT = new Vector2(800f, 1200f);
    public static readonly Vector2 REFERENCE_RESOlUTION_4_3 = new Vector2(800f,1400f);
	/// <summary>
	/// Starting at zero forces the first Update to apply a layout.
	/// </summary>
	private float prev_width = 0;
	private float prev_height = 0;
    public CanvasScaler canvas_scaler;


	void Update()
	{
		if(prev_width != Screen.width || prev_height != Screen.height)
		{
			if( Screen.height / (float)Screen.width <= 1.5f )//4:3
            {
                canvas_scaler.referenceResolution = REFERENCE_RESOlUTION_4_3;//800,1400
                canvas_scaler.matchWidthOrHeight = 1f;
                SetCameraSize(new Vector2(Screen.width, Screen.height));
            }
            else//NOT 4:3
            {
                canvas_scaler.referenceResolution = REFERENCE_RESOlUTION_DEFAULT;//800,1200
                canvas_scaler.matchWidthOrHeight = 0f;
                c.rect = new Rect(0, 0, 1, 1);
            }
			prev_width = Screen.width;
			prev_height = Screen.height;
		}
	}

    //アスペクト比を求めて、16:9を基準に値を調整する
    void SetCameraSize(Vector2 screen)
    {
        float minAspect = 16.0f / 9.0f;
        float ax, ay;
        if (screen.y < screen.x)
        {
            ax = screen.x;
            ay = screen.y;
        }
        else
        {
            ax = screen.y;
            ay = screen.x;
        }

        float size;
        if (minAspect > (ax / ay))
        {
            // Example at 1024 by 768: a ratio of 1.333 over 1.778 gives a size of 0.75, so the
            // view is 0.75 wide and starts at x 0.125.
            size = (ax / ay) / minAspect;
            c.rect = new Rect((1.0f - size) * 0.5f, 0.0f, size, 1.0f);
        }
        else
        {
            size = minAspect / (ax / ay);
            c.rect = new Rect(0.0f, (1.0f - size) * 0.5f, 1.0f, size);
        }

    }
			

}
