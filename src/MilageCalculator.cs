using UnityEngine;
using UnityEngine.UI;

public class MilageCalculator : MonoBehaviour {

	private Vector3 previousPosition;
	
	
	private float speed;
	public Text text;
	public static float totalDistance;
	// Use this for initialization
	void Start () {
		previousPosition = this.transform.position;

	}
	
	// Update is called once per frame
	void Update () {
	
		float distance = Vector3.Distance(previousPosition, this.transform.position);
    		// Converts the frame's displacement into speed; a zero deltaTime would divide by zero.
    		speed = distance / Time.deltaTime;
			
			// Speeds at or below 0.7 are ignored so jitter while standing is not counted.
			if(speed > 0.7){
				// Adds the frame's distance in kilometres. totalDistance is static and is never
				// reset here, so it carries across scene loads.
				totalDistance = totalDistance + (distance/1000);
			}
	previousPosition = this.transform.position;

	
	}
}
