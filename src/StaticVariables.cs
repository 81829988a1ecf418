using UnityEngine;

/// <summary>
/// The game's shared state. level1DefluatValue puts a run's state back as a level starts; levelNo,
/// totalCoin, levelTime and the dialog flags are set by its callers and Level_Script.
/// </summary>
public static class StaticVariables
{
	public static string bikeKey = "Bike", soundKey = "Sound";
	public static int levelNo = 1;
	public static GameObject levelObject, currentCoin, pause;
	public static bool isPause, pusDialog, isLevelComp, isLevelFail, isLevelClear, isHelpRead, isDialogShow, isBackKeyDialog;
	public static bool isBikeBlast, isSoundPlay, grounded;
	// A level starts with the bike idle, so Level_Script plays the idle sound.
	public static bool isBikeIdol = true;
	public static string isSpeed = "s";
	public static float breakTorque, cameraEndPoint;
	public static int coinCounter, totalCoin, levelTime, min, second;
	public static Transform camFellowBody;

	public static void level1DefluatValue ()
	{
		coinCounter = 0;
		currentCoin = null;
		isBikeBlast = false;
		isLevelClear = false;
		isSoundPlay = false;
		grounded = false;
		isSpeed = "s";
		isBikeIdol = true;
		breakTorque = 0;
		min = 0;
		second = 0;
	}
}
