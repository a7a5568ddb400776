// Stand-ins for Unity's standard assets that the scripts use: the mobile Joystick and the
// SmoothFollow camera script.
using UnityEngine;

public class Joystick : MonoBehaviour {
	// The thumb's deflection, -1 to 1 on each axis; the host sets it.
	public Vector2 position;
}

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;

	// Each frame puts the camera distance behind and height above its target.
	void Update () {
		if (target != null)
			transform.position = target.position - target.forward * distance + new Vector3(0, height, 0);
	}
}
