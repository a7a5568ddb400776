/*
 * Steps a pivot and two cameras through a five-state cycle, one step per UpdateAngles call: yaw
 * turns to 90, 180 and 270 degrees, then back to 0 with camera 0 on, then camera 1 on.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public Transform pivot;
	public enum cameraangles { left, right,front, inside, standard };
	public Camera[] totalcameras;
	cameraangles angles;
	/// <summary>
	/// Counts UpdateAngles calls; Start zeroes it and nothing wraps it.
	/// </summary>
	public int click;
	// Use this for initialization
	void Start ()
	{
		angles = cameraangles.left;
		click = 0;
	}
	/// <summary>
	/// Each call applies the current state's view, then advances, so the first call after Start
	/// gives 90 degrees and moves the state to front.
	/// </summary>
	public void UpdateAngles()
	{
		switch(angles)
		{
		case cameraangles.left:
			pivot.localRotation = Quaternion.Euler (0, 90, 0);
			angles = cameraangles.front;
			click++;
			break;
		case cameraangles.front:
			pivot.localRotation = Quaternion.Euler (0, 180, 0);
			angles = cameraangles.right;
			click++;
			break;
		case cameraangles.right:
			pivot.localRotation = Quaternion.Euler (0, 270, 0);
			angles = cameraangles.inside;
			click++;
			break;
		case cameraangles.inside:
			pivot.localRotation = Quaternion.Euler (0, 0, 0);
			// totalcameras needs at least two entries.
			totalcameras [0].enabled = true;
			totalcameras [1].enabled = false;
			angles = cameraangles.standard;
			click++;
			break;
		// The pivot keeps the 0-degree rotation set by the previous step.
		case cameraangles.standard:
			totalcameras [0].enabled = false;
			totalcameras [1].enabled = true;
			angles = cameraangles.left;
			click++;
			break;
		}
	}

}
