/*
 * Sets the label's font size to 9% of the screen width at start, for example 72 on an
 * 800-pixel-wide screen.
 */
using UnityEngine;

public class Level_Selection_Text : MonoBehaviour {

    float propostionalValue;
    float screenWidth;
    public GUIText text;
    // Use this for initialization
    void Start () {
        screenWidth = Screen.width;
        propostionalValue = .09f;
       
        text.fontSize = (int)(screenWidth * propostionalValue);
    }
}
