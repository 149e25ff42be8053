/*
 * Finds a named object's GUITexture and resizes its inset with guiControl.buttoncalculations,
 * measured against the smaller screen side. The inset's x and y are kept.
 */
using UnityEngine;

public class GUIUtils {
	public static GUITexture FindAndFit(string name)
	{
		GUITexture button = GameObject.Find(name).GetComponent<GUITexture>();
		Rect inset = button.pixelInset;
		guiControl.buttoncalculations(inset.width, inset.height, guiControl.pageres, System.Math.Min(Screen.width, Screen.height));
		// The height is xdashval divided by xval, and both values come from the call just before.
		button.pixelInset = new Rect(inset.x, inset.y, guiControl.xdashval, guiControl.xdashval / guiControl.xval);
		return button;
	}
}
