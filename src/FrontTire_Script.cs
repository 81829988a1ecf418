/*
 * Checks the tire's x every frame to detect the finish. Past levelDistance, unless the bike has
 * blasted, it stops the bike, destroys the object in StaticVariables.pause, saves score and stars,
 * and plays the finish sound. Two seconds later it records the next level as unlocked and raises
 * isLevelComp. A blast instead destroys the level after two seconds and raises isLevelFail. It
 * also plays the pickup sound whenever Coin_Script sets isSoundPlay, and the runOnce flags stop
 * each outcome from firing twice.
 */
using UnityEngine;
using System.Collections;

public class FrontTire_Script : MonoBehaviour
{
	
	
	public float levelDistance;
	public GameObject level,levelComp,levelFailed;
	public AudioSource[] sounds;
	AudioSource audio1,audio2;
	public GameObject playerObj;
	public GameObject displayScore;
	bool runOnce = true;
	bool runOnce1 = true;


	string Key = "Level";
	
	// Use this for initialization
	void Start ()
	{
		// The object needs at least two AudioSources: the first for pickups, the second for the
		// finish.
		sounds = GetComponents<AudioSource>();
		audio1 = sounds[0];
		audio2 = sounds[1];
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (this.transform.position.x > levelDistance && runOnce)
		{
			// This runs on every frame past the finish while runOnce is true, and a blast never
			// clears runOnce.
			StaticVariables.breakTorque = 25.0f;
			if (StaticVariables.isBikeBlast)
			{
			} else
			{
				runOnce = false;
				StaticVariables.isSpeed = "s";
				if (StaticVariables.pause != null)
				{
					Destroy (StaticVariables.pause);
				}
				StaticVariables.isLevelClear = true;
				saveScore ();
				setStars ();
				if (!StaticVariables.isPause)
				{
					audio2.Play ();
				}
				Invoke ("chairUpWait", 2.0f);
			}
		}
		
		
		
		
		if (StaticVariables.isBikeBlast && runOnce1)
		{
			StartCoroutine (destoryLevel ()); // bike blast destory level
			runOnce1 = false;
		}
		
		
		if (StaticVariables.isSoundPlay)
		{
			StaticVariables.isSoundPlay = false;
			audio1.volume = 1;
			if (!StaticVariables.isPause)
			{
				audio1.Play ();
			}
		}
	}
	
	int getBike (string key)
	{
		return PlayerPrefs.GetInt (key);
	}
	
	void saveLevel (string key, string value)
	{
		
		PlayerPrefs.SetString (key, value);
		
		
		
	}
	
	string getLevel (string key)
	{
		return PlayerPrefs.GetString (key);
	}
	
	void saveLevelValue ()
	{
		
		// The Level key holds a comma-separated list of unlocked levels, and the next level is
		// added only if it is missing; for example "1,2" at level 2 becomes "1,2,3". With nothing
		// saved, level 1 yields ",2".
		string defString = getLevel (Key);
		
		string[] levels = defString.Split (',');
		ArrayList arrayList =new ArrayList();
		for (int i = 0; i < levels.Length; i++)
		{
			  arrayList.Add(levels[i]);
		}
		if(!arrayList.Contains(""+ (StaticVariables.levelNo+1)))
		{
			defString += "," + (StaticVariables.levelNo+1);

			saveLevel(Key,defString);

		}
       
		
	}
	
	public void chairUpWait()
	{
		saveLevelValue();
		StaticVariables.isLevelComp = true;
		Destroy (level);
	}

	/// <summary>
	/// Score is 100 per coin plus 1000 minus the elapsed seconds: 10 coins in 1:30 gives 1000 + 910
	/// = 1910. Runs longer than 1000 seconds lose points. The best score is stored as a string and
	/// replaced only when it is beaten.
	/// </summary>
	void saveScore ()
	{
		int coinScore = StaticVariables.coinCounter * 100;
		int time = StaticVariables.min * 60 + StaticVariables.second;
		int timeScore = 1000 - time;

		int score = timeScore + coinScore;
        PlayerPrefs.SetString("Current" + StaticVariables.levelNo, "" + score);
		if (int.Parse (PlayerPrefs.GetString ("Best" + StaticVariables.levelNo, "0")) < score)
		{
			PlayerPrefs.SetString ("Best" + StaticVariables.levelNo, "" + score);
		}
	}


	/// <summary>
	/// Three stars need every coin within levelTime; two allow up to two missed coins within the
	/// time; anything else earns one. For example, 12 of 13 coins in time gives 2.
	/// </summary>
	void setStars ()
	{
		int time = StaticVariables.min * 60 + StaticVariables.second;
		if (StaticVariables.coinCounter == StaticVariables.totalCoin && time <= StaticVariables.levelTime)
		{
			saveStar (3);
		}
		else if ( StaticVariables.coinCounter>=(StaticVariables.totalCoin-2) && time <= StaticVariables.levelTime)
		{
			saveStar (2);
		} else
		{
			saveStar (1);
		}
	}


	void saveStar (int stars)
	{
		PlayerPrefs.SetInt ("Star" + StaticVariables.levelNo, stars);
	}


	IEnumerator destoryLevel ()
	{
		yield return new WaitForSeconds (2.0f);
		Destroy (level);
		StaticVariables.isLevelFail = true;
	}
}
