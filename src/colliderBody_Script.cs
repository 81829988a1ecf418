using UnityEngine;

/// <summary>
/// The bike's body. CameraMover follows it; touching the road blasts the bike.
/// </summary>
public class colliderBody_Script : MonoBehaviour
{
	public static bool isPlayerDestroy;

	void Start ()
	{
		StaticVariables.camFellowBody = this.transform;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "road")
		{
			StaticVariables.isBikeBlast = true;
			isPlayerDestroy = true;
		}
	}
}
