/*
 * Runs one level scene: Start resets time scale and the static pause and game-over flags, starts a
 * countdown Timer sized from the per-level table, and after one second freezes time so the
 * objective panel stays up until hideObjective resumes play. UI buttons call the public methods to
 * pause, resume, restart, advance or change options, each playing a click and several storing
 * choices in PlayerPrefs. GameOverMessage takes 1 (win), 2 (time up) or 3 (crash), freezes time,
 * pauses the timer and fills the results dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	
	 /// <summary>
	 /// Static so other scripts, such as MaxController, can read pause state without a reference;
	 /// Start resets it because static values survive scene loads.
	 /// </summary>
	 public static bool IsGamePaused = false;
	 
	public GameObject PauseButton;
	public GameObject PauseDialoge;
	public GameObject GameControls;
	public GameObject TimeGameOver;
	public GameObject ScoreGameOver;
	public GameObject GameOverDialoge;
	public GameObject distance;
	public GameObject GameOverImage;
	public static bool IsGameOver;
	public GameObject Nextbutton;
	private Sprite crashed;
	private Sprite timesUp;
	private Button pausebutton;
	private Timer timer;
	
	public static int[]  TimerPerlevel;
	private AudioSource audiosource;
	private AudioClip win;
	private AudioClip failed;
	
	
	private bool showads = false;
	
	
	public GameObject objective;
	public static bool showSteering;
	private float vanDist;
	AudioClip hornSound;
	
	public Image lightButton;
	bool lights;
	public Sprite lightsOn;
	public Sprite lightsOff;
	
	public Sprite selected;
	public Sprite not_selected;
	
	public GameObject directionalLights;
	
	private AudioClip clickSound;
	
	private bool topLook;
	
	private bool muted;
	private bool tilt;
	private bool steering;
	
	public static int counter;
	public Image tiltbutton;
	public Image muteButton;
	public Image steeringButton;
	
	
	 public GameObject[] cars;
	
	
	// Use this for initialization

	void Start () {
		// Pause, the objective panel and game over all leave timeScale at 0, and timeScale carries
		// across scene loads, so each level starts by restoring it.
		Time.timeScale = 1;
		counter = 0;
		showSteering = false;
		objective = GameObject.Find ("Objective");
		
		
		
		crashed= Resources.Load<Sprite>("Dialogs/car-crashed");
		timesUp = Resources.Load<Sprite>("Dialogs/TIMES-UP");
		
		selected = Resources.Load<Sprite>("Buttons/tick-mark");
		not_selected = Resources.Load<Sprite>("Buttons/box");
		
		
		audiosource = gameObject.AddComponent<AudioSource>();
		
		audiosource.rolloffMode = AudioRolloffMode.Linear;
		
		hornSound = Resources.Load<AudioClip>("Sounds/hornSound");

		win = Resources.Load<AudioClip>("Sounds/mission_complete");
		failed = Resources.Load<AudioClip>("Sounds/fail");

		
		
		clickSound = Resources.Load<AudioClip>("Sounds/click");

		 IsGameOver = false;
		 IsGamePaused = false;
		
		pausebutton = PauseButton.GetComponent<Button>();
		
		// The Timer is a component on its own new GameObject; createTimer gives it a duration and
		// starts it.
		timer = new GameObject("Timer").AddComponent<Timer>();
		// Scene 4 is the first level, so the index is loadedLevel - 4; e.g. scene 6 reads index 2,
		// giving 180 seconds. The 15 entries cover scenes 4 to 18.
		TimerPerlevel =new int[]{180, 180, 180, 180, 180, 180, 180,180,180,180,180,180,180,180,180};
		createTimer(TimerPerlevel[Application.loadedLevel-4]);
		
		
		if(Application.platform == RuntimePlatform.Android){
				
				AdsTest.ShowLeadboltAudioAD ();
			
			}
		
		// One second in, showObjective sets timeScale to 0, holding the level until hideObjective
		// sets it back to 1.
		Invoke("showObjective",1f);
		
	}
	
	 //Paused button
	 public void PauseGame()
	  {
		  audio.PlayOneShot(clickSound);		  
				if(Application.platform == RuntimePlatform.Android){
				
				AdsTest.ShowLeadboltIntertestial ();
			}
	  // Pauses only during live play; pressing again while paused or after game over just replays
	  // the click and the Android ad call.
	  if (IsGameOver == false && IsGamePaused == false )
	  {
	      IsGamePaused = true;
		  PauseDialoge.SetActive(true);
	      Time.timeScale = 0;
	  }
	  
	  }
	 //To Resume the game
	 public void ResumeGame()
	  {
		  audio.PlayOneShot(clickSound);
		  IsGamePaused = false;
		  PauseDialoge.SetActive(false);
	      Time.timeScale = 1;
	  }
	  
	 //To restart game
	 public void RestartGame()
	  {
		  audio.PlayOneShot(clickSound);
		  Time.timeScale = 1;
		  Application.LoadLevel(Application.loadedLevel);
	  }
	 //To select Nextbutton
	  public void NextButton()
	  {
		  audio.PlayOneShot(clickSound);
		  	if(Application.platform == RuntimePlatform.Android){
		  AdsTest.ShowChatboost ();
		  }
		  Time.timeScale = 1;
		  Application.LoadLevel(Application.loadedLevel+1);
	  }
	 //To select MainMenuButton
	  public void MainMenuButton()
	  {
		  audio.PlayOneShot(clickSound);
		  Time.timeScale = 1;
		  Application.LoadLevel(1);
	  }
	  
	  // To Start the game timer
	private Timer createTimer (int time) {
        timer.SetTimeDuration(time);
        timer.Start();
        return timer;
    }
	 
	    
	//Game Over Message  
	public void GameOverMessage(int messageID) 
	{
		
		  // On Android an interstitial is loaded for every message ID, before any branch runs.
		  if(Application.platform == RuntimePlatform.Android){
		AdmobAd.Instance().LoadInterstitialAd(false);}
	  // The three branches differ only in sound and in the sprite passed to Createdialoge, where
	  // null selects the win layout.
	  if (messageID == 1)
	  {
	     IsGameOver = true;
		 Time.timeScale = 0;
		 timer.pause();
		 Createdialoge(null);
		 audio.PlayOneShot(win);
		 GameControls.SetActive(false);
		 showads = false;
	  }
	  if (messageID == 2)
	  {
		 audio.PlayOneShot(failed);
		  IsGameOver = true;
		 Time.timeScale = 0;
		 timer.pause();
		 Createdialoge(timesUp);
		 GameControls.SetActive(false);
		 showads = false;
	  }
	  if (messageID == 3)
	  {
		  audio.PlayOneShot(failed);
		  IsGameOver = true;
		 Time.timeScale = 0;
		 timer.pause();
		 Createdialoge(crashed);
		 GameControls.SetActive(false);
		 showads = false;
	  }
	}
	
	/// <summary>
	/// A null sprite means a win: the score gets its bonus, progress unlocks and Next may show; a
	/// sprite means a loss, shown on the dialog image with Next hidden.
	/// </summary>
	private void Createdialoge(Sprite dialogImage){
		if (dialogImage == null) {
			
			GameOverDialoge.SetActive(true);
			// Elapsed seconds come from the 'Seconds' key; e.g. 135 gives 2 minutes and 15
			// seconds, shown as '2 : 15'; seconds are not zero-padded, so 125 shows '2 : 5'.
			float elapsed= PlayerPrefs.GetInt("Seconds");
			
			int minutes = (int) (elapsed /60);
			int seconds = (int) (elapsed %60);
		
			TimeGameOver.GetComponent<Text>().text = minutes.ToString()+" : "+seconds.ToString();
			distance.GetComponent<Text>().text = MilageCalculator.totalDistance.ToString("F2") +"Km";
			ScoreGameOver.GetComponent<Text>().text = ScoreCalculator().ToString();
			// 'levels' holds the count of playable levels: finishing scene 5 (level 2) with levels
			// = 2 sets it to 3, while replaying an earlier level leaves a higher value unchanged.
			if(PlayerPrefs.GetInt("levels",1) <= Application.loadedLevel-3){
				PlayerPrefs.SetInt("levels",(Application.loadedLevel-3)+1);
			}
			// Next is offered only for scenes below 13.
			if(Application.loadedLevel < 13){
			Nextbutton.SetActive (true);}
			else{
				Nextbutton.SetActive (false);}
		}
		else{
			
			GameOverDialoge.SetActive(true);
			float elapsed= PlayerPrefs.GetInt("Seconds");
			
			int minutes = (int) (elapsed /60);
			int seconds = (int) (elapsed %60);
		
			TimeGameOver.GetComponent<Text>().text =  minutes.ToString()+" : "+seconds.ToString();
			distance.GetComponent<Text>().text =MilageCalculator.totalDistance.ToString("F2") +"Km";
			// A loss shows the stored score without the win bonus.
			ScoreGameOver.GetComponent<Text>().text = PlayerPrefs.GetInt("Score").ToString();
			GameOverImage.GetComponent<Image>().sprite = dialogImage;
			Nextbutton.SetActive (false);
		}
	}
	
	private int ScoreCalculator(){
		int score;
		
		// Adds 1000 to the stored score and writes it back; e.g. 500 becomes 1500, and 0 becomes
		// 1000.
		score= (PlayerPrefs.GetInt("Score") == 0)?1000:(PlayerPrefs.GetInt("Score")+1000);
		PlayerPrefs.SetInt("Score",score);
		return score;
	}
	
 	/// <summary>
 	/// Closing the objective panel lets steering show and restarts the time that showObjective
 	/// froze.
 	/// </summary>
 	public void hideObjective(){
		audio.PlayOneShot(clickSound);
		objective.SetActive (false);
		showSteering = true;
		Time.timeScale = 1;
		
	}
	
	public void horn(){
		
		audio.PlayOneShot(hornSound);
	}
	
	/// <summary>
	/// Each press flips the flag, swaps the button sprite and stores 1 or 0 under 'lights'.
	/// </summary>
	public void lightsSwitch(){
		audio.PlayOneShot(clickSound);
		if (!lights) {
			lights =true;
			lightButton.sprite = lightsOff;
			PlayerPrefs.SetInt("lights",1);
		
		
		} else {
			lights = false;
			lightButton.sprite = lightsOn;
			PlayerPrefs.SetInt("lights",0);
		}
		
		
	}
	
	/// <summary>
	/// Toggles the follow camera between a high view (distance 12, height 15) and the normal view
	/// (11, 5), looking up Camera.main on each call.
	/// </summary>
	public void viewSwitch(){
		audio.PlayOneShot(clickSound);
		if (!topLook) {
			topLook = true;
			Camera.main.GetComponent<SmoothFollow> ().distance = 12;
			Camera.main.GetComponent<SmoothFollow> ().height = 15;
		} else {
			topLook = false;
			Camera.main.GetComponent<SmoothFollow> ().distance = 11f;
			Camera.main.GetComponent<SmoothFollow> ().height = 5f;
		}
		
	}
	
	/// <summary>
	/// 'sound' is stored as 1 while muted and 0 otherwise; the button shows the box sprite while
	/// muted.
	/// </summary>
	public void audioMute(){
		audio.PlayOneShot(clickSound);
		if (!muted) {
			muted = true;
			muteButton.sprite = not_selected;
			PlayerPrefs.SetInt("sound",1);
		} else {
			muted = false;
			muteButton.sprite = selected;
			PlayerPrefs.SetInt("sound",0);
		}
		
		
	}
	
	/// <summary>
	/// Flips the steering flag and stores it under 'tilt' as 1 or 0, with no sprite change.
	/// </summary>
	public void selectSteering(){
		audio.PlayOneShot(clickSound);
		if (!steering) {
			steering = true;
			PlayerPrefs.SetInt("tilt",1);
			
		} else {
			steering = false;
			PlayerPrefs.SetInt("tilt",0);
			
			
		}
		
		

	}
	/// <summary>
	/// Freezing time also halts deltaTime-scaled movement until hideObjective restores it.
	/// </summary>
	private void showObjective(){
		
		Time.timeScale = 0;
		
	}

	// Update is called once per frame
	void Update () {
	
	}
	
}
