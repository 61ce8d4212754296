using UnityEngine;

public static class MyScreen 
{
	/// <summary>
	/// Long side over short side, always at least 1. 1920x1080 gives 1.78 in either orientation. On
	/// a square screen IsPortrait and IsLandscape are both false.
	/// </summary>
	public static float AspectRatio  { get { var aspectRatio = (float)Screen.height / Screen.width; return aspectRatio >= 1 ? aspectRatio : 1/aspectRatio; } } 
	/** Returns true if it is portrait **/
	public static bool  IsPortrait   { get { return Screen.height > Screen.width; } }     
	/** Returns true if it is landscape **/
	public static bool  IsLandscape  { get { return Screen.height < Screen.width; } } 
}
