/*
 * Runs the level clock, counting down from timeForLevel or counting up when that is under 1, and
 * separately tracks total time since StartTimer. Update does nothing until StartTimer sets
 * timerState to 1. After that it rewrites the label only when the whole-second value changes,
 * escalates warnings as time runs low, and calls StopTimer, which ends the game as timed out, once
 * a countdown falls below zero. AddExtraTime and AddExtraTimePursuit extend the countdown by
 * restarting the elapsed clock from the time still remaining.
 */
using UnityEngine;

using UnityEngine.UI;

public class GameTimer : MonoBehaviour {
	
	public static GameTimer instance;
	
	[Header("UI Labels")]
	public Text	 timerText;                                               //normal timer text
	public Text	 endlesstimerLabel;                                       //level timer text
	
	public GameObject timeIcon;
	public Image timeFillImage;
	
	[Tooltip("The total time required to complete a level")]
	public float	timeForLevel = 30;                                        //total time for the level
	public float	currentTime;     
	public float	levelStartTime;                                        
	
	private float    startTime;
	/// <summary>
	/// 0 means stopped, 1 means more than 10 s left, 2 means under 10 s after the warning, and 3
	/// means under 5 s with blinking and repeated sound.
	/// </summary>
	private int			timerState;     
	
	private int			lastTimerValue = -1;
	private int			lastendlessTimerValue = -1;
	
	private bool		blinkTimer;
	private bool		isBlinking;
		
	void Awake()
	{
		instance = this;
	}
	
	void Start () {
		if(LevelProperty.instance!=null)
		{
			timeForLevel=LevelProperty.instance.levelTime;          //if level time is defined in level property
		}
	}
	
	void Update () {
		if(timerState == 0 || Game.gameState==GameState.GameOver)  
		{
			return;
		}
		
		float elapsedTime  =  Time.time - levelStartTime;
		
		if(timeForLevel<1)                                   // endless level
			currentTime = elapsedTime;
		else                                                 // normal level
			currentTime = timeForLevel - elapsedTime;
						
		// Rounds to hundredths, and the int cast then truncates toward zero. So 9.996 shows as 10,
		// and -0.4 shows as 0 until the stop check below runs.
		float	time= Mathf.Round(currentTime*100)/100;
		
		if(lastTimerValue != (int)time)
		{
			lastTimerValue = (int)time;
			timerText.text = lastTimerValue.ToString();
		}
		
		if(timeForLevel>0)
		{           
			if(timerState == 1 && time<10)
			{
				HudScreen.instance.outOfTimeText.Play();
				PlayTimerSound();
				timerState = 2; 
			}else if(timerState == 2 && time < 5)
			{
				InvokeRepeating("TimerBlink",0f,0.2f);
				InvokeRepeating("PlayTimerSound",0f,2f);
				timerState = 3;
			}else if( (timerState == 3 && time > 5) || (timerState == 2 && time > 10) ) //3 red color, above 5
			{           
				timerState = 2;  //2 orange, above 10 sec
				if(time > 10)
				{
					timerState = 1; //1 green
				}
				blinkTimer = false;
				CancelInvoke("TimerBlink");
				isBlinking = false;
				CancelInvoke("PlayTimerSound");
			}
		}
		
		if(timeForLevel >= 0 && time < 0)
		{	
			time = 0;
			StopTimer();
			timerText.text = time.ToString();
		}
                       
		if(endlesstimerLabel.transform.parent.gameObject.activeSelf)
		{
			if(lastendlessTimerValue != (int)TotalTimeInLevel)
			{
				lastendlessTimerValue = (int)TotalTimeInLevel;
				endlesstimerLabel.text = lastendlessTimerValue.ToString();
			}
		}
		
	}
	
	internal void StartTimer()
	{
		levelStartTime = Time.time;
		startTime = levelStartTime;
		timerState	= 1;
	}
	
	
	internal void StopTimer(){
		timerState	= 0;
		GameManager.instance.timeUp = true;
		GameManager.instance.GameOver(true);
		AudioManager.instance.timerSound.Stop();
	}
	
	internal void SuspendBGOperations()
	{
		if(IsInvoking("IncrementTimer"))
		{
			CancelInvoke("IncrementTimer");
		}
		if(IsInvoking("TimerBlink"))
		{
			CancelInvoke("TimerBlink");
		}
		if(IsInvoking("PlayTimerSound"))
		{
			CancelInvoke("PlayTimerSound");
	}
	}
	
	internal void LevelCompleted(){
		timerState	= 0;
		GameManager.instance.GameOver(false);
	}
	
	internal void AddExtraTime()
	{
		// Restarting the elapsed clock and folding the last remaining time into timeForLevel keeps
		// the countdown continuous. With 3.2 s left, chkPointCount 5 and mission 14, the extra
		// time is 15 and the new total is 18.2.
		levelStartTime	= Time.time ;
			
		float extraTime		=	10+ScoreVelrinorManager.instance.chkPointCount;
				
		if (extraTime > 20 || Game.selectedMission!=14)  //capped at 20 sec, always 20 sec unless mission 14
		{
			extraTime = 20;
		}
		timeForLevel = extraTime+currentTime;
	}
    internal void AddExtraTimePursuit()
    {
        levelStartTime = Time.time;
        float extraTime = 50f;
        
        timeForLevel = extraTime + currentTime;
    }
    
    void TimerBlink()
	{                       
		isBlinking = !isBlinking;
	
		iTween.PunchScale (timerText.transform.parent.gameObject, Vector3.one *0.7f, 0.5f);
		iTween.PunchScale(timeIcon, Vector3.one * 0.5f, 0.5f);
		timeFillImage.color 		= !isBlinking?Color.red:new Color(0.627451f, 0, 0); 
	}
	void OnDestroy()
	{
		instance = null;
	}
	
	void PlayTimerSound()
	{
		AudioManager.instance.timerSound.Play();
	}

    internal float TotalTimeInLevel
    {
        get {
            // Uses startTime, which only StartTimer sets, so the extra-time calls that reset
            // levelStartTime leave this total unchanged.
            return Time.time - startTime;
        }
    }
}
