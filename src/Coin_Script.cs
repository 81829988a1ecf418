/*
 * Collects a coin when any 2D collider enters its trigger, unless the bike has blasted. It raises
 * the shared coin counter, shows it at least two digits wide, sets isSoundPlay so that
 * FrontTire_Script plays the pickup sound, spawns a particle and destroys the coin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Coin_Script : MonoBehaviour
{
	public Text text;
	public GameObject coinPartical;
	
	float scale=.5f;
	// Use this for initialization
	void Start ()
	{
		
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (!StaticVariables.isBikeBlast)
		{
			
			// Because currentCoin points at this object, a second trigger from the same coin
			// before it is destroyed does not count again.
			if (StaticVariables.currentCoin != null)
			{
				if (StaticVariables.currentCoin != this.gameObject)
				{
					StaticVariables.currentCoin = this.gameObject;
					StaticVariables.coinCounter++;
				}
			} else
			{
				StaticVariables.currentCoin = this.gameObject;
				StaticVariables.coinCounter++;
			}
			
			
			
			StaticVariables.currentCoin = this.gameObject;
			text.text = setCoinFormat (StaticVariables.coinCounter);
			this.transform.localScale = new Vector3 (.8f, .8f, .8f);
			StaticVariables.isSoundPlay = true;
			Instantiate (coinPartical, this.transform.position, this.transform.rotation);
            Destroy (this.gameObject);
        }
	}
	
	/// <summary>
	/// Pads single digits with a leading zero: 7 becomes "07", while 12 stays "12".
	/// </summary>
	string setCoinFormat (int coins)
	{
		
		if (coins <= 9)
		{
			return "0" + coins;
		} else
			return "" + coins;
	}
	
	IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0.0f;
		float rate = (1.0f / time);
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp (startPos, endPos, i);
			yield return null;
		}
	}
	
	IEnumerator destoryCoin ()
	{
		yield return new WaitForSeconds (.3f);
	}
}
