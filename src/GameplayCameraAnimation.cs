/*
 * Drives the camera rig through an intro orbit around the hero car and an ending move behind it.
 * The rig starts 4.5 units to the left of the car start point and orbits while canMove is set.
 * Once its forward lines up with the car's, StopCameraAnimation raises
 * OnLevelStartAnimationComplete, hands control to CameraControl and starts the game.
 * GameOverAnimation disables CameraControl so that LateUpdate can glide the rig behind the car
 * until OnLevelSuccessAnimationFinish fires.
 */
using UnityEngine;

public class GameplayCameraAnimation : MonoBehaviour {
	
	public static GameplayCameraAnimation instance;
	
	public float speed = 5.0f;
	public Vector3 rotationVec = Vector3.up;
	
	public Transform target;
	
	public bool canMove;
	
	private Vector3 imaginaryPosition;
	
	private Transform myTransform;
	
	public Transform cam;
	
	private bool gameOverAnimation;
	
	public delegate void OnAnimationFinish();
	
	void Awake () {
		instance = this; 
		
		// This short clip distance and fog range last through the intro; StopCameraAnimation later
		// raises the far plane to 120.
		Camera.main.farClipPlane 				= 65;
		RenderSettings.fogStartDistance	= 60;
		RenderSettings.fogEndDistance 		= 70;		
	}
	
	void Start () {
		imaginaryPosition = LevelProperty.instance.carStartPosition.TransformPoint (-4.5f,0,0);
		transform.position = imaginaryPosition;   //inintally location
		transform.forward						= LevelProperty.instance.carStartPosition.right;
		target 									= HeroCarProperty.instance.transform;
		myTransform 							= transform;
		
		
	}
	void OnDestroy()
	{
		instance = null;
	}
	void LateUpdate () {
		if(Time.deltaTime == 0)  //time = 0 then
		{
			return;     //return
		}
				
				if(gameOverAnimation)  //game lost
				{  
						Vector3 behindCar = target.TransformPoint (0f,3f,-5f);
						myTransform.position = Vector3.MoveTowards (myTransform.position, behindCar, Time.deltaTime * 15);
						cam.LookAt(target.position);
						
						// MoveTowards lands exactly on its target, so this equality test is
						// reached and the event fires once before the flag clears.
						if(myTransform.position == behindCar)
						{
							if(OnLevelSuccessAnimationFinish!=null)
								OnLevelSuccessAnimationFinish();
							gameOverAnimation = false;
						}	
	 				}
	
		if(!canMove) 
		{
				return;
		}
		
        //rotate around the car
		myTransform.RotateAround (target.transform.position, rotationVec, Time.deltaTime * speed);
		//dot product is used to determine how close the game forward is to the target forward
		if(Vector3.Dot (myTransform.forward , target.forward) > 0.999f)  
		{
			StopCameraAnimation ();
		}
				
		// Eases the rig's height toward 3.75 at 0.375 units per second while it orbits.
		myTransform.position = Vector3.MoveTowards (myTransform.position, 
		                                            new Vector3(myTransform.position.x, 3.75f, myTransform.position.z), Time.deltaTime * 0.375f);
		
		cam.LookAt(target.position);
	}
	
	internal void StopCameraAnimation()
	{
		if(OnLevelStartAnimationComplete!=null)
			OnLevelStartAnimationComplete();
		GetComponent<CameraControl>().enabled = true;
		GameManager.instance.StartGame();
		canMove				= false;
		Camera.main.farClipPlane 				= 120;
	}
	
	public static event OnAnimationFinish OnLevelStartAnimationComplete;
	
	public static event OnAnimationFinish OnLevelSuccessAnimationFinish;
	
	internal void GameOverAnimation()
	{
		
		GetComponent<CameraControl>().enabled = false;
		gameOverAnimation = true;
		ScreenHandlerGameplay.instance.EnableDialogueScreen();
		DialogueScreen.instance.panelTweenScript.PlayReverse();
		DialogueScreen.instance.skipText.SetActive(false);
		DialogueScreen.instance.StartLevelEndDialogue();
        cam.transform.forward = target.forward;
        
	}
}
