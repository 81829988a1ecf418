/*
 * Runs on each level prefab. At start it makes scaled time run, clears leftover particles, looks
 * up the coin total and star time limit for levelNo, and passes camLimit to CameraMover as its end
 * point. Each frame it plays the idle loop while the bike is idle and not paused, updates the race
 * clock in StaticVariables.min and second, and pauses on Escape. The totals and limits feed
 * FrontTire_Script's star rating at the finish.
 */
using UnityEngine;

public class Level_Script : MonoBehaviour
{
	bool runOnce;
	
	bool runOnce2;
	public float camLimit;
	public AudioSource[] sounds;
	AudioSource audio1,audio2;
	private GameObject[] particalObject;
	private GameObject[] pauseButtonObj;
	float elapsed;
	
	// Use this for initialization
	void Start ()
	{
		// The race clock and the timed coroutines run on scaled time, so it must not start at 0.
		Time.timeScale = 1;
		// Removes any objects still tagged Partical from earlier play before the level begins.
		destroyParticales();
		calulateCoin();
		calculateTime();
		
		StaticVariables.cameraEndPoint = camLimit;
		Screen.orientation = ScreenOrientation.Landscape;
		// The object needs at least two AudioSources; only the first, the idle loop, is used here.
		sounds = GetComponents<AudioSource>();
		audio1 = sounds[0];
		audio2 = sounds[1];
	}

	// Update is called once per frame
	void Update ()
	{
		
		if (StaticVariables.isBikeIdol)
		{
			
			if (!StaticVariables.isPause)
			{
				// runOnce starts the loop once per idle period instead of restarting it every
				// frame; pausing stops it and clears runOnce so that it starts again on resume.
				if (!runOnce)
				{
					audio1.Play ();
					runOnce = true;
				}
			}else
			{
				audio1.Stop ();
				runOnce = false;
			}
		} 
		else if(runOnce)
		{
			audio1.Stop ();
			runOnce = false;
			
		}
		if (StaticVariables.isBikeBlast)
		{
			audio1.Stop ();
		}
		
		// The run's elapsed time, in scaled time so a pause stops it, until the level is clear or the bike has blasted.
		if (!StaticVariables.isLevelClear && !StaticVariables.isBikeBlast)
		{
			elapsed += Time.deltaTime;
			// The cast comes before the division: 125.7 seconds gives min 2 and second 5.
			StaticVariables.min = (int)elapsed / 60;
			StaticVariables.second = (int)elapsed % 60;
		}

		if(colliderBody_Script.isPlayerDestroy)
		{
			colliderBody_Script.isPlayerDestroy =false;
		}

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// The same pause state as Button_Script.pauseBtnScript, but with no ad.
			Time.timeScale = 0;
			StaticVariables.pusDialog = true;
			StaticVariables.isPause = true;
		}
	} 
	/// <summary>
	/// Only levels 1 to 15 have coin totals; any other level keeps whatever totalCoin was last set.
	/// </summary>
	void calulateCoin()
	{
		if(StaticVariables.levelNo == 1)
		{
			StaticVariables.totalCoin = 13;
		}
		if(StaticVariables.levelNo == 2)
		{
			StaticVariables.totalCoin = 13;
		}
		if(StaticVariables.levelNo == 3)
		{
			StaticVariables.totalCoin = 13;
		}
		if(StaticVariables.levelNo == 4)
		{
			StaticVariables.totalCoin = 13;
		}
		if(StaticVariables.levelNo == 5)
		{
			StaticVariables.totalCoin = 14;
		}
		if(StaticVariables.levelNo == 6)
		{
			StaticVariables.totalCoin = 14;
		}
		if(StaticVariables.levelNo == 7)
		{
			StaticVariables.totalCoin = 14;
		}
		if(StaticVariables.levelNo == 8)
		{
			StaticVariables.totalCoin = 14;
		}
		if(StaticVariables.levelNo == 9)
		{
			StaticVariables.totalCoin = 14;
		}
		if(StaticVariables.levelNo == 10)
		{
			StaticVariables.totalCoin = 26;
		}
		if(StaticVariables.levelNo == 11)
		{
			StaticVariables.totalCoin = 26;
		}
		if(StaticVariables.levelNo == 12)
		{
			StaticVariables.totalCoin = 48;
		}
		if(StaticVariables.levelNo == 13)
		{
			StaticVariables.totalCoin = 27;
		}
		if(StaticVariables.levelNo == 14)
		{
			StaticVariables.totalCoin = 41;
		}
		if(StaticVariables.levelNo == 15)
		{
			StaticVariables.totalCoin = 48;
		}

	}

	/// <summary>
	/// Star time limits in seconds; level 5, for example, must finish within 41 seconds for two or
	/// three stars. Levels above 15 keep the previous levelTime.
	/// </summary>
	void calculateTime()
	{
		if(StaticVariables.levelNo == 1)
		{
			StaticVariables.levelTime = 17;
		}
		if(StaticVariables.levelNo == 2)
		{
			StaticVariables.levelTime = 16;
		}
		if(StaticVariables.levelNo == 3)
		{
			StaticVariables.levelTime = 24;
		}
		if(StaticVariables.levelNo == 4)
		{
			StaticVariables.levelTime = 26;
		}
		if(StaticVariables.levelNo == 5)
		{
			StaticVariables.levelTime = 41;
		}
		if(StaticVariables.levelNo == 6)
		{
			StaticVariables.levelTime = 42;
		}
		if(StaticVariables.levelNo == 7)
		{
			StaticVariables.levelTime = 45;
		}

		if(StaticVariables.levelNo == 8)
		{
			StaticVariables.levelTime = 45;
		}
		if(StaticVariables.levelNo == 9)
		{
			StaticVariables.levelTime = 45;
		}
		if(StaticVariables.levelNo == 10)
		{
			StaticVariables.levelTime = 45;
		}
		if(StaticVariables.levelNo == 11)
		{
			StaticVariables.levelTime = 45;
		}
		if(StaticVariables.levelNo == 12)
		{
			StaticVariables.levelTime = 45;
		}
		if(StaticVariables.levelNo == 13)
		{
			StaticVariables.levelTime = 45;
		}
		if(StaticVariables.levelNo == 14)
		{
			StaticVariables.levelTime = 45;
		}
		if(StaticVariables.levelNo == 15)
		{
			StaticVariables.levelTime = 45;
		}


	}

	

	void destroyParticales ()
	{
		particalObject = GameObject.FindGameObjectsWithTag("Partical");
		for (int i = 0; i < particalObject.Length; i++)
		{
			Destroy(particalObject[i]);
		}	
	}

	

	void destroyPauseButton ()
	{
		pauseButtonObj = GameObject.FindGameObjectsWithTag("PauseButton");
		for (int i = 0; i < pauseButtonObj.Length; i++)
		{
			Destroy(pauseButtonObj[i]);
		}
	}
	
	
}
