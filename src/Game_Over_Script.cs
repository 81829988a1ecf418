/*
 * Once at Start, sizes the two labels from the screen width and fills in the level number and a
 * score shown as 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class Game_Over_Script : MonoBehaviour {

    public Text levelText,timeValue;

    float screenWidth;
    float screenHeight;
    float propostionalValue = .03f;
    void Start()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        setFontSize();
        setValue();
    }


    public void setFontSize()
    {
        // 3% of the width, truncated: a 1920-pixel-wide screen gives a size of 57.
        levelText.fontSize = (int)(screenWidth * propostionalValue);
        timeValue.fontSize = (int)(screenWidth * propostionalValue);

    }

    void setValue()
    {
        timeValue.text = "Score "+ "0";
        levelText.text = "Level "+StaticVariables.levelNo;
    }
    void Update()
    {

    }

}
