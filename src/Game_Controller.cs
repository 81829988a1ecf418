/*
 * Polls shared flags every frame to show or hide the level-complete, level-failed and pause
 * dialogs, and loads the level once help has been read. The first time either result dialog
 * appears, it shows one interstitial. runOnce is set back to false only in Start, so later results
 * on the same instance show no ad.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Game_Controller : MonoBehaviour
{
	
	
	public static GameObject destoryMenu;

	public GameObject levelComp, levelFail,pauseDialog;

	private bool runOnce;

  
	
	
	// Use this for initialization
	void Start ()
	{
		runOnce = false;


	}
	
	// Update is called once per frame
	void Update ()
	{
		// The flag is cleared before loading, so one help confirmation instantiates the level only
		// once.
		if (StaticVariables.isHelpRead)
		{
			StaticVariables.isHelpRead = false;
			startLevel ();
		}
    
    
    
		if (StaticVariables.isLevelComp)
		{
			levelComp.SetActive (true);

            if (!runOnce)
            {
                runOnce = true;
                Button_Script.adScript.ShowInterstitial();
            }
        } else
			levelComp.SetActive (false);
		
		if (StaticVariables.isLevelFail)
		{
			levelFail.SetActive (true);

            if (!runOnce)
            {
                runOnce = true;
                Button_Script.adScript.ShowInterstitial();
            }
        } else
			levelFail.SetActive (false);
		
		
		if (StaticVariables.pusDialog)
		{
			pauseDialog.SetActive (true);
		} else
			pauseDialog.SetActive (false);

	}

	void startLevel ()
	{
		StaticVariables.levelObject = Instantiate (Resources.Load ("Level"+StaticVariables.levelNo)) as GameObject;
	}

}
