/*
 * Static helpers that fit GUITexture and GUIText layout to the current screen. They map insets and
 * offsets from fixed sizes to Screen.width and Screen.height, derive a joystick factor from the
 * width, pick font resources by width, and shift insets or offsets sideways.
 */
using UnityEngine;

public class GUI_Helper : MonoBehaviour 
{
	// create GUI-Rect-Position out of the pixelInsets from Unity3D Rect
	public static Rect CalculateOffset( Rect source, bool calcScale ) 
	{
		Rect factor;
		
		if(calcScale)	// Scale
		{
			// Position becomes a fraction of 960x640 and size scales on both axes; on 1920x1280
			// the inset (96, 64, 100, 50) becomes (192, 128, 200, 100).
			factor = new Rect(source.x/960f, source.y/640f, Screen.width/960f, Screen.height/640f);
		}
		else	// don't scale
		{
			// Height also uses the width factor, so the aspect ratio is kept; on 1920x1080 a
			// 100x50 inset becomes 200x100.
			factor = new Rect(source.x/960f, source.y/640f, Screen.width/960f, Screen.width/960f);
		}
		
		// multiply pixelinsets with factor
		Rect final = new Rect(Screen.width*factor.x, Screen.height*factor.y, source.width*factor.width, source.height*factor.height);
		
		return final;
	}
	
	public static Vector2 CalculateOffset(Vector2 source)
	{
		// The offset becomes a fraction of 1024x768, so (512, 384) lands at the centre of any
		// screen.
		Vector2 factor = new Vector2(source.x/1024f, source.y/768f);
		
		//final offset = devicescreenSize * vector2(factor)
		Vector2 final = new Vector2(Screen.width * factor.x, Screen.height * factor.y);
	
		return final;
	}
	
	public static float CalculateJoystickSensitivity() 
	{
		// if width = 480 return -> 2
		// if width = 960	return -> 1
		
		
		return 960f / Screen.width;
	}
	
	public static void CalculateFontSize(GUIText source)
	{		
		// A width above 1300 picks the large font, and any width up to 1300 picks the small one,
		// so one of the two branches always runs.
		float factor = Screen.width/1300f;
		
		if(factor <= 1)	// set
		{
			source.font = (Font)Resources.Load("fonts/INFO_TEXT_IPAD1");
			source.material = (Material)Resources.Load("fonts/m_INFO_TEXT_IPAD1");
		}
		
		if(factor > 1)	// set big fonts
		{
			source.font = (Font)Resources.Load("fonts/INFO_TEXT_IPAD3");
			source.material = (Material)Resources.Load("fonts/m_INFO_TEXT_IPAD3");
		}
	}
	
	public static void CalculateFontSize(GUIText source, string smallFontFile, string largeFontFile)
	{		
		float factor = Screen.width/1300f;
		
		if(factor <= 1)	// set
		{
			source.font = (Font)Resources.Load(smallFontFile);
			source.material = (Material)Resources.Load(smallFontFile.Insert(smallFontFile.LastIndexOf('/') + 1, "m_"));
		}
		
		if(factor > 1)	// set big fonts
		{
			source.font = (Font)Resources.Load(largeFontFile);
			source.material = (Material)Resources.Load(largeFontFile.Insert(largeFontFile.LastIndexOf('/') + 1, "m_"));
		}
	}
	
	public static void CalculateFontSize(GUIText source, string largeFontFile)
	{	
		// Only widths above 1300 change anything, and only the font is replaced; the material
		// stays as it was.
		float factor = Screen.width/1300f;

		if(factor > 1)
			source.font = (Font)Resources.Load(largeFontFile);
	}
	
	public static void ChangeGUIInsetByPixels(GUITexture texture, int x)
	{
		texture.pixelInset = new Rect(texture.pixelInset.x + x, texture.pixelInset.y, texture.pixelInset.width, texture.pixelInset.height);
	}
	
	public static void ChangeGUIInsetByPixels(GUIText text, int x)
	{
		text.pixelOffset = new Vector2(text.pixelOffset.x + x, text.pixelOffset.y);
	}
}
