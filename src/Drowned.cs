/*
 * On trigger entry, stops camera follow, sets the entering object 8 units below this object's
 * local position, and two seconds later sends game-over message 3 (crash) to the main camera.
 */
using UnityEngine;

public class Drowned : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) {
		GameObject.Find ("Main Camera").GetComponent<SmoothFollow>().enabled=false;
		other.transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y-8,transform.localPosition.z);
		Invoke("sendMessageNow",2);
		
	}
	void sendMessageNow(){
				GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 3);
	}
}
