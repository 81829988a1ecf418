using UnityEngine;
using UnityEngine.UI;
public class Game_Over_Script : MonoBehaviour {

    public Text levelText,timeValue;

    float screenWidth = Screen.width;
    float screenHeight = Screen.height;
    float propostionalValue = .03f;
    void Start()
    {
        setFontSize();
        setValue();
    }


    public void setFontSize()
    {
        // Text size is 3% of screen width, e.g. 1280 px gives 38.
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
