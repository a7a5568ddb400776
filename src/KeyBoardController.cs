/*
 * Collects a player name and age through the on-screen keyboard. Each button opens one keyboard
 * type and drops the other, Update copies the open keyboard's text into its field every frame, and
 * Ok_Click saves both values, plus a Player_data flag, once they validate.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyBoardController : MonoBehaviour {

    private TouchScreenKeyboard Alphabetkeyboard;
    private TouchScreenKeyboard Numpadkeyboard;

    public Text inputTextField;
    public Text inputagefield;
    public string inputvalue = string.Empty;
	// Use this for initialization
	void Start () {
        inputTextField.text = inputvalue;

    }
	
	// Update is called once per frame
	void Update () {
	
        if(Alphabetkeyboard != null)
        {
            inputTextField.text = Alphabetkeyboard.text;

        }
        if (Numpadkeyboard != null)
        {
            inputagefield.text = Numpadkeyboard.text;
        }
    }

    public void Event_button_Name_handle()
    {
        Numpadkeyboard = null;
        Alphabetkeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable);
    }
    public void Event_button_Age_handle()
    {
        Alphabetkeyboard = null;
        Numpadkeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.NumberPad);
    }

    public void Ok_Click()
    {
        int age;
        // Saves nothing unless the name has a non-space character and the age parses as an int;
        // blank or '12a' only logs.
        if (IsNullOrWhiteSpace(inputTextField.text) || IsNullOrWhiteSpace(inputagefield.text) || !int.TryParse(inputagefield.text, out age))
        {
            Debug.Log("Nothing inside the Text");
        }
        else
        {
            PlayerPrefs.SetInt("Player_age", age);
            PlayerPrefs.SetString("Player_name",inputTextField.text);
            PlayerPrefs.SetInt("Player_data", 1);
        }
    }

    /// <summary>
    /// Returns true for null, empty or all-whitespace strings; e.g. '  a' stops at 'a' and returns
    /// false, while '' skips the loop and returns true.
    /// </summary>
    public static bool IsNullOrWhiteSpace(string value)
    {
        bool foundNonWhitespace = false;
        if (value == null) return true;
        for (int i = 0; i < value.Length; i++)
        {
            if (!char.IsWhiteSpace(value[i]))
            {
                foundNonWhitespace = true;
                break;
            }
        }
        if (foundNonWhitespace)
        {
            return false;
        }
        return true;
    }

}
