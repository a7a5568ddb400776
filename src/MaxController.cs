/*
 * Drives the player character. Each frame a helper object 'middle' is kept one unit above it, and
 * while a punch is active a forward ray from middle knocks out whichever of citizen1 to citizen5
 * it hits, swapping in a dead copy and a coin animation whose end awards score and a kill. Outside
 * pause and game over, joystick input sets a per-frame move and turn, gravity is added, and the
 * CharacterController moves. punching opens the punch window, and stopPunch closes it after the
 * punch animation's length.
 */
using UnityEngine;

public class MaxController : MonoBehaviour {

	private CharacterController charactercontroller;
	private Vector3 pos;
	public Joystick joystick;
	private bool running ;
	
	private bool punchingBool;

	private Animation anim;
	private RaycastHit hit;
	private Ray ray;
	private GameObject middle;
	
	private bool dead;
	
	
	/// <summary>
	/// Each starts as the dead-citizen template; after a kill the field holds the spawned copy, so
	/// the next kill of that citizen clones the copy.
	/// </summary>
	public GameObject  citizen1Dead;
	public GameObject  citizen2Dead;
	public GameObject  citizen3Dead;
	public GameObject  citizen4Dead;
	public GameObject  citizen5Dead;
	
	public GameObject cashFall;
	public GameObject cashFallPrefab;
	
	private AudioClip coinSound;
	private AudioClip deathSound;
	
	// Use this for initialization
	void Start () {
		coinSound = Resources.Load<AudioClip> ("Sounds/coinSound");
		
		deathSound = Resources.Load<AudioClip> ("Sounds/DeathSound");
		middle =GameObject.Find("middle");
		
		anim= transform.GetComponent<Animation> ();
		charactercontroller= transform.GetComponent<CharacterController>();
		running =false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		middle.transform.position=new Vector3(transform.position.x,transform.position.y+1,transform.position.z);
		// punchingBool stays true for the whole punch animation, so the ray is cast every frame of
		// it; a hit citizen is deactivated, so the ray cannot hit it again.
		if(punchingBool) {
			Vector3 forward = middle.transform.TransformDirection(Vector3.forward) * 0.2f;
			Debug.DrawRay(middle.transform.position, forward, Color.green);
			ray = new Ray(middle.transform.position,forward);
					// A punch reaches 1.5 units from the body's middle; the 0.2 scale only shortens
					// the debug line.
					if(Physics.Raycast(ray,out hit,1.5f))
					{
						// Citizens are matched by exact object name, and the five branches differ
						// only in which dead template they use; the live citizen's controller and
						// script are disabled before it is hidden.
						if(hit.collider.name=="citizen1")
						{
						audio.PlayOneShot(deathSound);
						hit.collider.gameObject.animation.GetComponent<CharacterController>().enabled=false;
						hit.collider.gameObject.animation.GetComponent<CharactersScript>().enabled=false;
						hit.collider.gameObject.SetActive(false);
						cashFall.SetActive(true);
						
						citizen1Dead=Instantiate(citizen1Dead,hit.collider.transform.position,hit.collider.transform.rotation) as GameObject;
						citizen1Dead.SetActive(true);
						// nowDestroy runs once the coin animation's length has passed, and every
						// kill schedules its own call.
						Invoke ("nowDestroy", cashFall.animation["coinAnimation"].length);
						}
						else if(hit.collider.name=="citizen2")
						{
						audio.PlayOneShot(deathSound);
						hit.collider.gameObject.animation.GetComponent<CharacterController>().enabled=false;
						hit.collider.gameObject.animation.GetComponent<CharactersScript>().enabled=false;
						hit.collider.gameObject.SetActive(false);
						cashFall.SetActive(true);
						
						citizen2Dead=Instantiate(citizen2Dead,hit.collider.transform.position,hit.collider.transform.rotation) as GameObject;
						citizen2Dead.SetActive(true);
						Invoke ("nowDestroy", cashFall.animation["coinAnimation"].length);
						}
						else if(hit.collider.name=="citizen3")
						{
						audio.PlayOneShot(deathSound);
						hit.collider.gameObject.animation.GetComponent<CharacterController>().enabled=false;
						hit.collider.gameObject.animation.GetComponent<CharactersScript>().enabled=false;
						hit.collider.gameObject.SetActive(false);
						cashFall.SetActive(true);
						
						citizen3Dead=Instantiate(citizen3Dead,hit.collider.transform.position,hit.collider.transform.rotation) as GameObject;
						citizen3Dead.SetActive(true);
						Invoke ("nowDestroy", cashFall.animation["coinAnimation"].length);
						}
						else if(hit.collider.name=="citizen4")
						{
						audio.PlayOneShot(deathSound);
						hit.collider.gameObject.animation.GetComponent<CharacterController>().enabled=false;
						hit.collider.gameObject.animation.GetComponent<CharactersScript>().enabled=false;
						hit.collider.gameObject.SetActive(false);
						cashFall.SetActive(true);
						
						citizen4Dead=Instantiate(citizen4Dead,hit.collider.transform.position,hit.collider.transform.rotation) as GameObject;
						citizen4Dead.SetActive(true);
						Invoke ("nowDestroy", cashFall.animation["coinAnimation"].length);
						}
						else if(hit.collider.name=="citizen5")
						{
						audio.PlayOneShot(deathSound);
						hit.collider.gameObject.animation.GetComponent<CharacterController>().enabled=false;
						hit.collider.gameObject.animation.GetComponent<CharactersScript>().enabled=false;
						hit.collider.gameObject.SetActive(false);
						cashFall.SetActive(true);
						
						citizen5Dead=Instantiate(citizen5Dead,hit.collider.transform.position,hit.collider.transform.rotation) as GameObject;
						citizen5Dead.SetActive(true);
						Invoke ("nowDestroy", cashFall.animation["coinAnimation"].length);
						}

					}
		}
			
		
		if(GameController.IsGameOver == false && GameController.IsGamePaused == false )
		{
		// Speed bands: stick y from 0.2 to 0.6 walks at 1.5 and above 0.5 runs at 3.5, so 0.55
		// ends as a run because that check comes later. Below -0.3 the character walks back at
		// 1.5, and from -0.3 to 0.2 there is no move.
		if(joystick.position.y > 0.2f && joystick.position.y <0.6f )
		{
			transform.animation.CrossFade("walk", 0.3f);
			pos=transform.forward*1.5f*Time.deltaTime;
		}
		if(joystick.position.y > 0.5f)
		{
			transform.animation.CrossFade("run", 0.3f);
			pos=transform.forward*3.5f*Time.deltaTime;
		}
		if(joystick.position.y < -0.3f)
		{
			transform.animation.CrossFade("walk", 0.3f);
			pos=-transform.forward*1.5f*Time.deltaTime;
		}
		// Turns one degree per frame, so turn speed depends on frame rate.
		if(joystick.position.x > 0.5f)
		{
			transform.Rotate(0,1,0);
			
		}
		if(joystick.position.x < -0.5f)
		{
			transform.Rotate(0,-1,0);
			
		}
		// Idle is cross-faded only on Android, with the stick near center and no animation
		// playing.
		if (joystick.position.x > -0.1f && joystick.position.x < 0.1f && Application.platform == RuntimePlatform.Android && animation.isPlaying == false)
			{
				transform.animation.CrossFade ("idle", 0.3f);
			}
		
		// Gravity of 18.9 × deltaTime is a fresh downward step each frame rather than a growing
		// velocity; at 60 fps that is about 0.32 units.
		pos.y-=(Time.deltaTime*18.9f);
		charactercontroller.Move (pos);
		
	
		// Cleared so that a frame without stick input does not repeat the last move.
		pos=Vector3.zero;
		// In the Windows editor the Horizontal and Vertical input axes also move the character,
		// and the run animation plays every frame.
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
		charactercontroller.Move( new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"))*2.5f*Time.deltaTime );
			
			transform.animation.Play("run");
		}
		}
	
		
		
	}
	
	//Punch Method
	
	public void punching(){
		if(GameController.IsGamePaused == false && GameController.IsGameOver == false ){
			punchingBool = true;
			// Layer 1 lets the punch blend over the walk and run animations on layer 0 instead of
			// replacing them.
			animation["Animation3"].layer = 1;
			anim.Blend("Animation3", 1f, 0.3f);
			Invoke("stopPunch",animation["Animation3"].length);
		}
	}
	
	void stopPunch() {
		punchingBool = false;
	}
	
	 void nowDestroy(){
		addScore();
		addKills();
		audio.PlayOneShot(coinSound);
		cashFall.SetActive(false);
		
	}
	
	
	
	 /// <summary>
	 /// Each kill adds 500 to the 'Score' key, which the game-over dialog later reads.
	 /// </summary>
	 void addScore(){
		PlayerPrefs.SetInt("Score",PlayerPrefs.GetInt("Score")+500);
	}
	
	 void addKills(){
		PlayerPrefs.SetInt("kills",PlayerPrefs.GetInt("kills")+1);
		
	}
	
}
