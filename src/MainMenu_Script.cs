using UnityEngine;

public class MainMenu_Script : MonoBehaviour {

	// Use this for initialization

    public GameObject mainMenu,bikeSelection;
    bool runOnce;
    private int a;

	void Start () {
        runOnce = false;
		// Puts the camera back at the menu position; the y matches CameraMover's fixed low y.
		Camera.main.transform.position = new Vector3(-17.9f, -0.9892097f, -10f);
		Screen.orientation = ScreenOrientation.Landscape;
    }
	
	// Update is called once per frame
	void Update () {
		// Escape reloads scene 0 instead of quitting.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}
}
