/*
 * Shows the selected car on the garage podium and applies paint and wheel choices to it.
 * GenerateCarOnPodium refreshes the garage UI for currentCarIndex and replaces the previous car
 * with a prefab loaded from Resources. It also caches the body and wheel materials that
 * ChangeCarPaint and ChangeCarTyres edit later. The left and right buttons step the index with
 * wrap-around and write it back to Game.currentCarIndex, while the chosen color and wheel offset
 * are kept in GameVariables.
 */
using UnityEngine;
using System.Collections;

public class GarageManager : MonoBehaviour {
	
	public static GarageManager instance;
	
	public int currentCarIndex;
	
	public GameObject lastCar;
	
	public Transform carPod;
	
	public Material carBodyMtl;
	public Material wheelFLMtl;
	public Material wheelFRMtl;
	public Material wheelRRMtl;
	public Material wheelRLMtl;
	
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
			currentCarIndex = Game.currentCarIndex;
				GenerateCarOnPodium();
	}
	
	internal void GenerateCarOnPodium()
	{
		
		LoadCarProperties();
		
		if(lastCar != null)
		{
			Destroy(lastCar);
		}
        // carSequenceIndex holds 1-based indices into velriNorCars.
        int carDataIndex = GameVariables.carSequenceIndex[currentCarIndex] - 1;
        // Color and wheel offset come from this car's saved settings, replacing whatever
        // GameVariables held for the previous car.
        VelriNorCarSettings.VelriNorCarSetting selectedCar  = VelriNorCarSettings.instance.velriNorCars[carDataIndex];
		GameVariables.gvCarColor = selectedCar.carColors[selectedCar.currentColor];
		GameVariables.gvWheelOffset = selectedCar.alloyWheelOffset;
		
		// carSequence supplies the prefab name suffix, while carSequenceIndex supplies the
		// settings slot for the same position.
		string path = "Garage Cars/N"+GameVariables.carSequence[currentCarIndex];
		GameObject obj = Resources.Load(path) as GameObject;
		
		GameObject myCar = Instantiate(obj);
		
		myCar.transform.parent 				=  carPod;
		myCar.transform.localPosition 			=  new Vector3(0,0,0);
		myCar.transform.localRotation 			=  Quaternion.identity;
		myCar.transform.localScale 			=  Vector3.one;
		
		MeshRenderer[] meshRenderers = myCar.GetComponentsInChildren<MeshRenderer>();
		
		foreach(var mr in meshRenderers)
		{
			mr.gameObject.layer = 11;
		}
		
		// sharedMaterial is the material asset itself rather than a copy for each renderer, so
		// these edits reach every renderer that uses it.
		carBodyMtl 		=  myCar.transform.Find("Car_Body").GetComponent<MeshRenderer>().sharedMaterial;
		wheelFLMtl 	=  myCar.transform.Find("Wheel_FL").GetComponent<MeshRenderer>().sharedMaterial;
		wheelFRMtl 	=  myCar.transform.Find("Wheel_FR").GetComponent<MeshRenderer>().sharedMaterial;
		wheelRRMtl 	=  myCar.transform.Find("Wheel_RR").GetComponent<MeshRenderer>().sharedMaterial;
		wheelRLMtl 	=  myCar.transform.Find("Wheel_RL").GetComponent<MeshRenderer>().sharedMaterial;
		
		carBodyMtl.SetColor ("_DiffuseColor", GameVariables.gvCarColor);
		
		// All four wheels get the saved offset, as in ChangeCarTyres.
		Material curFLMtl    = myCar.transform.Find("Wheel_FL").GetComponent<MeshRenderer>().sharedMaterial;
		curFLMtl.SetTextureOffset ("_MainTex", new Vector2(GameVariables.gvWheelOffset,0));
		wheelFRMtl.SetTextureOffset ("_MainTex", new Vector2(GameVariables.gvWheelOffset,0));
		wheelRRMtl.SetTextureOffset ("_MainTex", new Vector2(GameVariables.gvWheelOffset,0));
		wheelRLMtl.SetTextureOffset ("_MainTex", new Vector2(GameVariables.gvWheelOffset,0));
		
		lastCar = myCar;	
	}
	
	public void RestartLevel(){
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void RightButton()
	{
			// Wraps around: with five cars, index 4 goes to 0 here, and LeftButton takes 0 to 4.
			if(currentCarIndex < GameVariables.carSequence.Length-1)
			{
				currentCarIndex++;
				GenerateCarOnPodium();
				Game.currentCarIndex	=	 currentCarIndex;	
				AudioManager.instance.buttonClickSound.Play();
			}
			else
			{
				currentCarIndex = 0;
				GenerateCarOnPodium();
				Game.currentCarIndex	=	 currentCarIndex;
				AudioManager.instance.buttonClickSound.Play();
			}
	}
	
	public void LeftButton()
	{
			if(currentCarIndex > 0)
			{
				currentCarIndex--;
				GenerateCarOnPodium();
				Game.currentCarIndex	=	 currentCarIndex;
				AudioManager.instance.buttonClickSound.Play();
			}
			else
			{
				currentCarIndex = GameVariables.carSequence.Length-1;
				GenerateCarOnPodium();
				Game.currentCarIndex	=	 currentCarIndex;
				AudioManager.instance.buttonClickSound.Play();
			}
	}
	
	internal void DisableGarageObject()
	{
		gameObject.SetActive(false);
	}

	internal void ChangeCarPaint(Color mColor)
	{
		
		// Only the body's _DiffuseColor changes. The chosen color stays in gvCarColor until
		// GenerateCarOnPodium reloads it from the car's saved settings.
		carBodyMtl.SetColor ("_DiffuseColor", mColor);
		GameVariables.gvCarColor	=	 mColor;
	}
	
	internal void ChangeCarTyres(float offsetValue)
	{

		
			instance.wheelFLMtl.SetTextureOffset ("_MainTex", new Vector2(offsetValue,0f));
			instance.wheelFRMtl.SetTextureOffset ("_MainTex", new Vector2(offsetValue,0f));
			instance.wheelRLMtl.SetTextureOffset ("_MainTex", new Vector2(offsetValue,0f));
			instance.wheelRRMtl.SetTextureOffset ("_MainTex", new Vector2(offsetValue,0f));

			GameVariables.gvWheelOffset		=	 offsetValue;
	}
	
	IEnumerator IterateCarColor()
	{
		// Advances _ScaleCar by 0.04 every 0.01 s or every frame, whichever is longer. After 26
		// steps i reaches about 1.04; the body then takes gvCarColor as _Color and the scale
		// resets to 0.
		float colorSteps = 0.04f;
		
		float i = 0f;
		while(i < 1.01f)
		{			
			i += colorSteps;
			carBodyMtl.SetFloat ("_ScaleCar",i);
			yield return new WaitForSeconds (0.01f);
		}		
		
		if(i >= 1.0f)
		{
			carBodyMtl.SetColor ("_Color", GameVariables.gvCarColor);
			carBodyMtl.SetFloat ("_ScaleCar", 0f);
		}		
	}
	
	internal void LoadCarProperties()
	{
		//load the car properties from this toon & update ui in garage scene
		if( GarageCarProperty.instance )
		{   
			// Each refresh is skipped when its singleton is absent, so any subset of these garage
			// screens may be loaded.
			GarageCarProperty.instance.LoadCarData(currentCarIndex , Game.LoadCarData(currentCarIndex));
		}
		
		if( GarageScreenScript.instance )
		{    
			GarageScreenScript.instance.RefreshCarProperties(currentCarIndex);
		}

		if( ButtonLockHandlerPaint.instance )
		{
			ButtonLockHandlerPaint.instance.RefreshPaintButtons(currentCarIndex);
		}

		if( ButtonLockHandlerAlloys.instance )
		{
			ButtonLockHandlerAlloys.instance.RefreshAlloyButtons(currentCarIndex);
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
}
