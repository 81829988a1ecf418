/*
 * Drives the help dialog. Escape returns to level selection. The confirm button sets the
 * background for levelNo, hides the dialog and sets isHelpRead so that Game_Controller loads the
 * level. Its background bands match Button_Script's, except that index 5 covers only levels 26 to
 * 30.
 */
using UnityEngine;

public class HelpDialog_Script : MonoBehaviour {
	public  GameObject helpDialog;
	public  GameObject levelSelection;
	private bool runOnce;
	RuntimePlatform platform = Application.platform;
	void Start () {
		runOnce = false;
	}
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			helpDialog.SetActive(false);
			levelSelection.SetActive(true);

		}
			
	}

	void setBackgroundImage()
	{
		Camera.main.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("bg"+setBacground(),typeof(Sprite)) as Sprite;


		if (StaticVariables.levelNo < 21)
		{
			Camera.main.transform.GetChild(1).gameObject.SetActive(false);
		}
		else
		{
			Camera.main.transform.GetChild(1).gameObject.SetActive(true);
		}

	}



	/// <summary>
	/// For example, level 12 gives bg2, and any level above 30 falls back to bg0.
	/// </summary>
	int setBacground()
	{
		if(StaticVariables.levelNo<=5)
		{
			return 0;
		}
		else if (StaticVariables.levelNo <= 10)
		{
			return 1;
		}
		else if (StaticVariables.levelNo <= 15)
		{
			return 2;
		}
		else if (StaticVariables.levelNo <= 20)
		{
			return 3;
		}
		else if (StaticVariables.levelNo <= 25)
		{
			return 4;
		}
		else if (StaticVariables.levelNo <= 30)
		{
			return 5;
		}
		else 
			return 0;
	}

	public void helpBtnScript()

	{

		StaticVariables.isHelpRead = true;
		setBackgroundImage();
		helpDialog.SetActive(false);
		// Resets the drive code to "s", the same stop code that ControllerScript.stopRace sets.
		StaticVariables.isSpeed = "s";
	}
}
