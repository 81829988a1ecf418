/*
 * Turns drive buttons into the shared isSpeed code: "t" for forward and "f" for backward, each
 * with a click unless paused; stop sets "s" and isBikeIdol and stops this sound.
 */
using UnityEngine;
using System.Timers;



public class ControllerScript : MonoBehaviour
{
	
	AudioSource audio;
	RuntimePlatform platform = Application.platform;

	public void Start()
	{
		audio = GetComponent<AudioSource> ();
	}

	public void farwardBtnScript ()
	{
		if (!StaticVariables.isPause)
			audio.Play ();
		StaticVariables.isSpeed = "t";
	}


	public void backwardBtnScript ()
	{
		if (!StaticVariables.isPause)
			audio.Play ();
		StaticVariables.isSpeed = "f";
	}


	public void stopRace ()
	{
		audio.Stop ();
		StaticVariables.isBikeIdol = true;
		StaticVariables.isSpeed = "s";
	}


}
