/*
 * Destroys its own GameObject 0.7 scaled seconds after Start, so it stays alive while timeScale is
 * 0.
 */
using UnityEngine;
using System.Collections;

public class Destory_partical_Script : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (destoryPartical ());
	}

	
	IEnumerator destoryPartical ()
	{
		yield return new WaitForSeconds (.7f);
		Destroy (this.gameObject);
	}
}
