/*
 * Follows the tracked body sideways on each physics step while it is between x -17.8 and
 * cameraEndPoint, and follows its height only above the camera's start height.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour {
	private float	startHeight;
	void Start()
	{
		startHeight = this.transform.position.y;
	}

	void FixedUpdate ()
	{
		if(StaticVariables.camFellowBody == null)
		{
			return;
		}
		if(StaticVariables.camFellowBody.position.x<StaticVariables.cameraEndPoint){
		if(StaticVariables.camFellowBody.position.x > -17.8f)
		{
			float y = 0.0f;
            if(StaticVariables.camFellowBody.position.y > startHeight)
            {
				y = StaticVariables.camFellowBody.position.y;
            }else
            {
				// Below the start height the camera holds this fixed y rather than following the
				// body down.
				y = -0.9892097f;
            }
			this.transform.position = new Vector3(StaticVariables.camFellowBody.position.x,y , this.transform.position.z);
		}
	   }
	}
}
