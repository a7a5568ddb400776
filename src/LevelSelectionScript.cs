using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

	//Level number
	public Transform[] Levels;
	
	//For ray to click the levels
	private RaycastHit hit;
	private int CurrentlevelNumber;
	
	//Total levels Unlocked
	private int unlocklevel;
	
	[HideInInspector]
	public int i;
	
	//Locks
	public Transform[] locks;
	
	//Back button
	public GameObject BackButton;
	
	public AudioClip touch;
	public GameObject Loading;
	// Use this for initialization
	void Start () {
	touch= Resources.Load <AudioClip> ("Sounds/click");
	
		
	//Displaying Ads
		if(Application.platform == RuntimePlatform.Android){
		AdsTest.ShowLeadboltIntertestial ();
		}
	
		//Setting Level to one If its Playing First
		if(PlayerPrefs.GetInt("levels",0) == 0){
			PlayerPrefs.SetInt("levels",1);	
		}
		
		//Getting Unlocked level Number
			unlocklevel = PlayerPrefs.GetInt("levels");
		 
		 //Locking the Uncompleted levels
			SetLock();
	}

	
	//Click events and taking the user to that particular level
	public void CheckLevelIslocked(int levelIndex) {
		
				audio.PlayOneShot(touch);
				// levelIndex is zero-based, so with levels = 3 indexes 0 and 1 are
				// playable; the scene loaded is levelIndex + 4.
				if(levelIndex < unlocklevel)
				{
					PlayerPrefs.SetInt("level",levelIndex+4);
					PlayerPrefs.Save();
					Loading.SetActive(true);
					Application.LoadLevel(levelIndex+4);
				}			
		}
	//Setting Lock to the Locked Levels
	public void SetLock() {
		// Locks from the unlock count onward are shown; with levels = 3, locks 2 and up appear.
		for (int i = unlocklevel; i < locks.Length; i++) {
			locks [i].gameObject.SetActive (true);
		}
	
	}



	// Update is called once per frame
	void Update () {
	
	}
	
	public void selectLevel ()
		{
						i = 0;
						while (i <Levels.Length) {
						audio.PlayOneShot (touch);
						CheckLevelIslocked (i);
	
						// The break leaves the loop after the first pass, so this always tries
						// index 0.
						break;
				}
	}

	public void backButton (){
			audio.PlayOneShot (touch);	
			Application.LoadLevel (Application.loadedLevel - 1 );
	}

	public void selectButton (){
			audio.PlayOneShot (touch);
			Loading.SetActive(true);
			// Loads the level stored by the last successful level pick.
			Application.LoadLevel (PlayerPrefs.GetInt ("level"));
	}
}
