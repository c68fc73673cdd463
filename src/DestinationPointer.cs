/*
 * Points a HUD arrow from this object toward a world target. Awake registers the static instance
 * and caches the main camera. Start takes the arrow, canvas and first target from other
 * singletons. Each Update places the arrow over this object on the canvas and turns it toward the
 * target's flattened direction. The target can be swapped at runtime, as CheckpointTrigger does
 * for the final destination, and nothing moves while it is null or the game is over.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestinationPointer: MonoBehaviour {
	
	public static DestinationPointer instance;
	
	public Transform target;
	
	public RectTransform arrowRect;
	private Image arrowImage;
	private Vector3 objectViewPortPosition=Vector3.zero;
	private Vector3 lastposWRTCamera=Vector3.zero;
	
	private Transform myTransform;
	
	RectTransform CanvasRect;
	private Quaternion desiredRotation = Quaternion.identity;
	private Vector2 WorldObject_ScreenPosition = Vector2.zero;
			
	int signCounter;
	
	Vector3 objectPosition;
	Vector3 targetPosition;
		
	Camera mainCamera;
		
	void Awake () {		
		instance = this;
		signCounter =0;
		mainCamera = Camera.main;
	}
	
	void Start () {						
		myTransform = transform;
			
		if(HudScreen.instance)
		{
			arrowRect           =  HudScreen.instance.arrowRect;
			arrowImage        = arrowRect.GetComponent<Image>();
		}
		
		CanvasRect = DamageReceiver.instance.CanvasRect;
		
		if(LevelProperty.instance)
		{
			target 	      			=	 LevelProperty.instance.destinationTarget;
		}
		
	}
	
	void Update()
	{		
		if(Game.gameState==GameState.GameOver)
		{
			return;
		}
		
		if(target)
		{
			arrowRect.transform.rotation 	= 	Quaternion.Lerp (arrowRect.transform.rotation, desiredRotation, Time.deltaTime * 3f);
			arrowRect.anchoredPosition 		= 	Vector2.Lerp(arrowRect.anchoredPosition,WorldObject_ScreenPosition, Time.deltaTime*3f);
			
			objectPosition = mainCamera.WorldToScreenPoint( myTransform.position );
			targetPosition = mainCamera.WorldToScreenPoint( target.position);
			objectViewPortPosition = mainCamera.WorldToViewportPoint(myTransform.position);
			

			// Viewport coordinates run from 0 to 1 starting at the bottom-left, but
			// anchoredPosition is measured from the canvas centre. Each axis is therefore scaled
			// by the canvas size and shifted by half of it; for example, a 1920x1080 canvas and
			// viewport (0.5, 0.75) give (0, 270).
			WorldObject_ScreenPosition =  new Vector2(( (objectViewPortPosition.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)),                                                              ( (objectViewPortPosition.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));
			arrowRect.anchoredPosition = WorldObject_ScreenPosition;

			 //DirectionCalculateA
			 Vector3 direction = target.position - myTransform.position;
			 direction.y = 0;
			 Vector3 cameraDir = new Vector3(mainCamera.gameObject.transform.forward.x,0,mainCamera.gameObject.transform.forward.z);				

			 float dirAngle =Vector3.Angle(direction, cameraDir);
			
			 //Determine the Clockwise or Anticlockwise
			 float angleSign   =  Mathf.Sign(Vector3.Cross(direction,cameraDir).y);   //DirectionCalculateB
			 float dirSign        =  Mathf.Sign((targetPosition-objectPosition).x); 				
				
			// Vector3.Angle has no sign (0 to 180), so the cross-product sign picks the side. With
			// the +90, straight ahead gives 90, a target to the camera's right gives 0 and one to
			// its left gives 180, all tilted 50 degrees on X.
			desiredRotation = Quaternion.Euler (50f, 0f, dirAngle*angleSign+90);

			arrowRect.transform.rotation = desiredRotation;
		}
	}	
	
	void FadeInFadeOutArrow(float alphaValue,float fadeSpeed = 6f)
	{
		Color tempColor	=	arrowImage.color;
		tempColor.a		=	Mathf.MoveTowards(tempColor.a,alphaValue,Time.deltaTime*fadeSpeed);
		arrowImage.color	=	tempColor;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
}
