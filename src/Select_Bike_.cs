using UnityEngine;

/// <summary>
/// The bike selection screen. Its buttons step currentIndex through the five bikes 0 to 4 that the
/// bikeN buttons name; selectBtnScript stores it.
/// </summary>
public class Select_Bike_ : MonoBehaviour
{
	public static int currentIndex;

	public void nextBikeBtnScript ()
	{
		if (currentIndex < 4)
			currentIndex++;
	}

	public void previousBikeBtnScript ()
	{
		if (currentIndex > 0)
			currentIndex--;
	}
}
