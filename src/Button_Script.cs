/*
 * Handles the menu and in-game button callbacks. Most handlers play the click sound from this
 * object's AudioSource, switch dialogs or scenes, and show the interstitial ad requested in Start.
 * Game state lives in StaticVariables flags that other scripts poll every frame, so these handlers
 * set or reset those flags rather than driving gameplay themselves. Going to a level follows one
 * pattern: clear the flags, reset the level values, put the camera back at x -17.8, and after a
 * two-second coroutine instantiate the "Level" prefab numbered levelNo. The bike choice and the
 * sound setting are kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Button_Script : MonoBehaviour {

		private AudioSource[] allAudioSources;
		CameraMover cam;
		AudioSource audio;
		public GameObject settingObj;
		public GameObject exitDialog,mainDialog,bikeSelection;
		public GoogleMobileAdsDemoScript ad;
		/// <summary>
		/// Static copy of the inspector-assigned ad script, set in showAdmobAd, so that other
		/// scripts such as Game_Controller can reach it through Button_Script.adScript; it stays
		/// null until a Button_Script has run Start.
		/// </summary>
		public static GoogleMobileAdsDemoScript adScript;
		RuntimePlatform platform = Application.platform;

	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		// The interstitial is requested here so that it is already loading before any handler
		// calls ShowInterstitial.
		showAdmobAd();
	}

	void showAdmobAd()
	{
		adScript = ad;
		adScript.RequestInterstitial();
		ad.RequestBanner(GoogleMobileAds.Api.AdPosition.Bottom);

	}

     public void raceBtnScript()
     {
			Application.LoadLevel(1);
			audio.Play();
			adScript.ShowInterstitial();
     }

     public void bikeBtnScript()
     {

				audio.Play();
				mainDialog.SetActive(false);
				bikeSelection.SetActive(true);
				adScript.ShowInterstitial();
     }

     public void backBtnScript()
     {
				audio.Play();
       mainDialog.SetActive(true);
       bikeSelection.SetActive(false);
			 adScript.ShowInterstitial();
     }


     public void selectBtnScript()
     {
				audio.Play();
				// Stores whatever index Select_Bike_.currentIndex holds under the bike key, the
				// same key the bikeN handlers write 0 to 4 into.
				saveBike(StaticVariables.bikeKey,Select_Bike_.currentIndex);
        mainDialog.SetActive(true);
        bikeSelection.SetActive(false);
     }


     public void pauseBtnScript()
     {
			// Both flags are set: Game_Controller shows the pause dialog from pusDialog, and the
			// sound-playing scripts check isPause; PauseScene then freezes time.
			StaticVariables.pusDialog = true;
			StaticVariables.isPause = true;
			adScript.ShowInterstitial();
			PauseScene();
     }




    public void rateBtnScript()
    {
				audio.Play();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dirttruckracing");
    }

     public void moreBtnScript()
     {
				audio.Play();
      	Application.OpenURL("https://play.google.com/store/search?q=pub%3AExample%20Studio");
     }


    public void SettingBtnScript()
	{
        settingObj.SetActive(true);
        mainDialog.SetActive(false);
	}


    public void shareGame()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Dirt Truck Racing:");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"https://play.google.com/store/apps/details?id=com.example.dirttruckracing");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }


     public void exitBtnScript()
     {
				audio.Play();
				exitDialog.SetActive(true);
     }

     public void yesBtnScript()
     {
				audio.Play();
				Application.Quit();
     }

     public void noBtnScript()
     {
				audio.Play();
				exitDialog.SetActive(false);
     }

     public void menuBtnScript()
     {
        // The click is skipped while isPause is set, as in the other handlers that check it.
        if(!StaticVariables.isPause)
				audio.Play();

        // Time.timeScale is global, so without this reset a pause's 0 would carry over into the
        // menu scene.
        Time.timeScale = 1;
        StaticVariables.isPause = false;
        StaticVariables.pusDialog = false;
        StaticVariables.isLevelComp = false;
        StaticVariables.isLevelFail = false;
        StaticVariables.level1DefluatValue();
        StaticVariables.isBackKeyDialog =false;
				StaticVariables.isDialogShow = false;
        StaticVariables.level1DefluatValue();
        Application.LoadLevel(0);
        // A stored sound value of 0, which is also what GetInt returns for a missing key, clears
        // isPause again.
        if(getSound(StaticVariables.soundKey)==0)
            StaticVariables.isPause = false;

				adScript.ShowInterstitial();

     }




     public void continueBtnScript()
     {
				// levelNo is advanced before setBackgroundImage so the background matches the new
				// level; for example 5 becomes 6, which picks bg1.
				StaticVariables.levelNo++;
        StaticVariables.isLevelComp = false;
        StaticVariables.isLevelFail = false;
        setBackgroundImage();

        if(!StaticVariables.isPause)
            audio.Play();

        StaticVariables.level1DefluatValue();
        // -17.8 is the lowest x CameraMover follows the body to, so this puts the camera at the
        // left edge of the level.
        Camera.main.transform.position = new Vector3(-17.8f, Camera.main.transform.position.y, Camera.main.transform.position.z);
        StartCoroutine(destoryDialog());

				adScript.ShowInterstitial();

     }
     public void replayBtnScript()
     {
        Time.timeScale = 1;
        StaticVariables.isPause = false;
        StaticVariables.pusDialog = false;
        StaticVariables.isLevelComp = false;
        StaticVariables.isLevelFail = false;

        if(!StaticVariables.isPause)
            audio.Play();

        StaticVariables.level1DefluatValue();
        // Replay destroys the current level object, and destoryDialog then instantiates a fresh
        // copy for the same levelNo.
        Destroy(StaticVariables.levelObject);
        StartCoroutine(destoryDialog());

				adScript.ShowInterstitial();


     }
     public void nextBtnScript()
     {
        Time.timeScale = 1;
        StaticVariables.levelNo++;
        StaticVariables.isPause = false;
        StaticVariables.pusDialog = false;
        setBackgroundImage();
        StaticVariables.isLevelComp = false;
        StaticVariables.isLevelFail = false;

        if(!StaticVariables.isPause && audio != null)
            audio.Play();

        StaticVariables.level1DefluatValue();
       	Camera.main.transform.position = new Vector3(-17.8f, Camera.main.transform.position.y, Camera.main.transform.position.z);
        StartCoroutine(destoryDialog());

				adScript.ShowInterstitial();

     }
     /// <summary>
     /// Undoes PauseScene; the pause dialog hides the next time Game_Controller sees pusDialog as
     /// false.
     /// </summary>
     public void resumeBtnScript()
     {
        Time.timeScale = 1;
        StaticVariables.isPause = false;
        StaticVariables.pusDialog = false;

     }




    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key that has never been set.
    /// </summary>
    private int getSound(string key)
    {
        return PlayerPrefs.GetInt(key);
    }





     /// <summary>
     /// Puts the bg sprite chosen by setBacground on the camera's first child, and shows the second
     /// child only from level 21 on.
     /// </summary>
     private void setBackgroundImage()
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
     /// Maps levelNo to a background index in bands of five: 1-5 gives 0, 6-10 gives 1, and so on
     /// up to 21-25 giving 4. Levels 26-31 give 5, anything above 31 falls back to 0, and values of
     /// 0 or below land in the first band.
     /// </summary>
     private int setBacground()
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
        else if (StaticVariables.levelNo <= 31)
        {
            return 5;
        }
        else
            return 0;
     }

     /// <summary>
     /// Each bikeN handler stores a zero-based index (bike1 stores 0) and then returns to the main
     /// dialog.
     /// </summary>
     public void bike1BtnScript()
     {
        PlayerPrefs.SetInt(StaticVariables.bikeKey,0);
        mainDialog.SetActive(true);
        bikeSelection.SetActive(false);

     }

    public void bike2BtnScript()
    {

        PlayerPrefs.SetInt(StaticVariables.bikeKey, 1);
        mainDialog.SetActive(true);
        bikeSelection.SetActive(false);

    }


    public void bike3BtnScript()
    {

        PlayerPrefs.SetInt(StaticVariables.bikeKey, 2);
        mainDialog.SetActive(true);
        bikeSelection.SetActive(false);

    }

    public void bike4BtnScript()
    {

        PlayerPrefs.SetInt(StaticVariables.bikeKey, 3);
        mainDialog.SetActive(true);
        bikeSelection.SetActive(false);

    }


    public void bike5BtnScript()
    {

        PlayerPrefs.SetInt(StaticVariables.bikeKey, 4);
        mainDialog.SetActive(true);
        bikeSelection.SetActive(false);

    }
    /// <summary>
    /// After two seconds, spawns the LevelSelection prefab and destroys whatever object
    /// Game_Controller.destoryMenu holds.
    /// </summary>
    IEnumerator startRace()
    {
        yield return new WaitForSeconds(2);
		Instantiate(Resources.Load("LevelSelection"));
		Destroy(Game_Controller.destoryMenu);
    }

    void saveBike(string key,int  value)
    {
        PlayerPrefs.SetInt(key, value);

    }

    /// <summary>
    /// A timeScale of 0 stops FixedUpdate and WaitForSeconds coroutines until a handler sets it
    /// back to 1.
    /// </summary>
    void PauseScene()
	{
		Time.timeScale = 0;
		StaticVariables.pusDialog = true;
	}

	/// <summary>
	/// Waits two scaled seconds, so the wait does not advance while timeScale is 0. Past level 30
	/// it swaps the level for the coming-soon dialog. Otherwise it recentres the camera and loads
	/// the numbered Level prefab, keeping it in levelObject so that replay can destroy it later.
	/// </summary>
	IEnumerator destoryDialog()
	{
        yield return new WaitForSeconds(2);
	    if (StaticVariables.levelNo > 30)
        {
	        Destroy(StaticVariables.levelObject);
           StaticVariables.levelObject = Instantiate(Resources.Load("ComingSoon Dialog")) as GameObject;
        }
	   else
        { 
	        Camera.main.transform.position = new Vector3(-17.8f, Camera.main.transform.position.y,Camera.main.transform.position.z);
            StaticVariables.levelObject = Instantiate(Resources.Load("Level" + StaticVariables.levelNo)) as GameObject;
    }

    }
}
