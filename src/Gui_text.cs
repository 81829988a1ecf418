using UnityEngine;

/// <summary>
/// With ExecuteInEditMode, Start and OnGUI also run in the editor, so the screen is visible without
/// entering play mode.
/// </summary>
[ExecuteInEditMode]
public class Gui_text : MonoBehaviour {

	// The texture that you are using as the banner
	public Texture texture;
	// Used by OnGUI when drawing the stuff needed
	Rect windowRect0;
	GUIStyle style;
	public Vector2 scrollPosition = Vector2.zero;



	void Start () {

		style = new GUIStyle ();
	}

	/// <summary>
	/// Draws the texture over the whole screen, then the about text inside a scroll view.
	/// </summary>
	void OnGUI () {
		// The Rect you want your banner to be at, has been scaled appropriately
		windowRect0 = new Rect( 0, 0, Screen.width, Screen.height);
		// Draws the texture to the screen
		GUI.DrawTexture(windowRect0, texture);

		// scrollPosition is kept in a field so the drag offset carries over between OnGUI calls.
		// BeginScrollView must stay paired with the EndScrollView below.
		scrollPosition = GUI.BeginScrollView (new Rect (0, 0, Screen.width -20, Screen.height), scrollPosition, new Rect (0, Screen.height, Screen.width, Screen.height));
		style.fontSize = 24;
		style.wordWrap = true;
		style.normal.textColor = Color.white;
		// Static about-screen text, drawn white at 24 px with word wrap.
		string str = "Dalterio is a new start-up company established in 2014, so please support us by downloading our apps." +
			"\n\n" +
			"Dalterio provides advanced services to meet this growing demand created by mobile technology through innovative and custom built mobile application development services." +
			"\n\n" +
			"Dalterio is gaining recognition for rendering quality Android App Development Solutions for enterprises across the globe. Our developers have a good understanding of the Android SDK platform and Android Development tools – We are developing many Android Mobile applications in varying fields such as Tools, Business and for the Gaming industry." +
			"\n\n" +
			"For suggestions and comments you can e-mail us at apps@studio.example."
				;
		GUI.Label (new Rect (20, 40, Screen.width -20, Screen.height), str, style);
		GUI.EndScrollView ();
	}
	void value(int a)
	{
		
	}
}
