using UnityEngine;

public class HeroCarProperty : MonoBehaviour 
{
    public static HeroCarProperty instance;

    public MeshRenderer carBoyMesh;
    
    float prevScaleFactor = -1;

    // Near Miss Related variables
    public bool startCombo;
    public int nearHits;
    int moneyEarned;

    public Vector3 position;    
    internal VehicleParent vp;
    public float timeout = 3;
 
    void Awake()
    {
        vp = GetComponent<VehicleParent>();
        instance = this;
        // The shared material is changed, so every renderer using it gets this colour.
        carBoyMesh.sharedMaterial.SetColor("_DiffuseColor", GameVariables.gvCarColor);
        // Offsets the texture on the first wheel's grandchild mesh; its shared material changes
        // for all wheels using it.
        vp.wheels[0].transform.GetChild(0).transform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.SetTextureOffset("_MainTex",new Vector2(GameVariables.gvWheelOffset,0));
    }

    //Storing the current position of the car
    void FixedUpdate()
    {
        if(Game.gameState == GameState.GameOver)        
            return;
            
        position = transform.position;
    }

    // Changing Camera Zoom to give an appropriate look.  
    void Update()
    {
        if(Game.gameState == GameState.GameOver)        
            return;

        // Zoom goes from 0.5 at rest to 0.3 when the scaled speed reaches 67, e.g. velMag 30 gives
        // 67.2.
        MiniMapScript.instance.zoom = 0.5f - (0.2f * ((vp.velMag * 2.24f) /67));
        float min = -0.8f;
        float max = -1f;
        Vector2 sliderPivot = HudScreen.instance.arrowRect.pivot;
        float initialPivotX = sliderPivot.x;
        // Pivot x is -1 plus 0.8 times speed over 121, so -1 at rest and -0.2 at 121.
        sliderPivot.x = max - min * ((vp.velMag * 2.24f)/121);
        // The pivot is written only when it moves by more than 0.0001.
        if(initialPivotX < sliderPivot.x - 0.0001f || initialPivotX > sliderPivot.x + 0.0001f)
        {
            HudScreen.instance.arrowRect.pivot = sliderPivot;
        } 

        // Scale factor calculation
        float scaleFactor = 1 - 0.5f * ((vp.velMag * 2.24f) / 100f); 
        // Scale is compared at three decimals; a scaled speed of 100 gives 0.5.
        if((int)(prevScaleFactor * 1000) != (int)(scaleFactor * 1000))
        {
              HudScreen.instance.sliderRect.localScale = Vector3.one * scaleFactor;
              prevScaleFactor = scaleFactor;
        }
    }

    // Starts a combo if combo has not started. 
    // If combo has started it just adds to the existing combo streak
    internal void StartCombo()
    {
        // Money per near miss: the first pays 50, then nearHits times 50, so 50, 50, 100, 150.
        if(startCombo)
        {
            nearHits += 1;
            moneyEarned = nearHits * 50;
          }

        if(!startCombo)
        {
            startCombo = true;
            moneyEarned = 50;
        }
        
        // Every near miss restarts the timeout window, so the combo ends timeout seconds after the
        // last one.
        if(!IsInvoking("DeactivateCombo"))
        {
            Invoke("DeactivateCombo", timeout);
        }
        else
        {
            CancelInvoke("DeactivateCombo");
            Invoke("DeactivateCombo", timeout);
        }        
                
        // This methods takes care of tabulating and adding the money to the game
        ScoreVelrinorManager.instance.AddNearMissMoney(moneyEarned);
	}

    void DeactivateCombo()
    {
        startCombo = false;
        nearHits = 0;
    }

    void OnDestroy()
    {
        instance = null;
    }
}
