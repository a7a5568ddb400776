using UnityEngine;

/// <summary>
/// The level timer: counts the seconds of play from Start() and stores the whole seconds elapsed
/// in PlayerPrefs "Seconds". It counts scaled time, so it stands still while time is frozen. At
/// the duration it stops and sends GameOverMessage 2 (time's up) to "Main Camera".
/// </summary>
public class Timer : MonoBehaviour {

	private float duration;
	private float elapsed;
	private bool counting;
	private bool started;

	public void SetTimeDuration(float seconds) {
		duration = seconds;
	}

	// GameController calls Start() when it makes the timer, and Unity once more at the first
	// frame; only the first call starts the count.
	public void Start () {
		if (started) return;
		started = true;
		elapsed = 0;
		counting = true;
		PlayerPrefs.SetInt("Seconds", 0);
	}

	void Update () {
		if (!counting) return;
		elapsed += Time.deltaTime;
		if (elapsed >= duration) {
			elapsed = duration;
			counting = false;
		}
		PlayerPrefs.SetInt("Seconds", (int) elapsed);
		if (!counting)
			GameObject.Find ("Main Camera").SendMessage ("GameOverMessage", 2);
	}

	public void pause() {
		counting = false;
	}
}
