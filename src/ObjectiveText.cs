/*
 * Types the level's objective one character every 0.1 seconds, then shows the OK button one second
 * after the last character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ObjectiveText : MonoBehaviour {

	private string[]  objectives;
	public Text objtext;
	private string message;
	
	public GameObject help;
	public GameObject okButton;
	private int counter;
	
	// Use this for initialization
	void Start () {
		objectives =new string[]{"The City Heights, Western Town is on fire, please help.", "New Euro Tower, 3rd floor is on fire, please reach us.", "My Car is burning on Bridge Road near The Country Bank.", "25 Middle town is on fire, please help.", "Help! Help! Brown's Business Center is on Fire.", "We are burning in 30D, Town Hall, please save us.", "Got a car accident & FIre on Eastern Bridge Road", "Fire! Fire! Please save my house 113H Garden Town.", "Hey please, Blue Mall is on Fire", "Aah! Save us from burnnig, 46, N block Modern Town."};
		// Scene 4 is the first level, and the 10 messages cover scenes 4 to 13.
		message = objectives[Application.loadedLevel-4];
		counter=0;
		StartCoroutine(delaytext());
		
	}
	
	/// <summary>
	/// Each step starts a fresh coroutine instead of looping, so a 40-character message takes about
	/// 4 seconds. If the component is disabled, typing stops and the OK-button delay starts right
	/// away.
	/// </summary>
	IEnumerator delaytext(){
		
		yield return new WaitForSeconds(0.1f);
		if (counter<message.Length && enabled)
		{
			objtext.text += message[counter];
			counter++;
			StartCoroutine(delaytext());
		}
		else{
			StartCoroutine("delayfordisappear");
		}
		
	
		
	}
	
		IEnumerator delayfordisappear(){
		
		yield return new WaitForSeconds(1f);
		okButton.SetActive(true);
		
	
		
	}
	
	

	// Update is called once per frame
	void Update () {
	
	}
}
