/*
 * Persistent audio hub. The first instance survives scene loads, and later copies destroy
 * themselves. Other code reaches it through the static instance to switch between menu and
 * gameplay music, play one-shot effects and apply the saved mute setting. Music is switched by
 * activating and deactivating the music AudioSource objects. The end-of-mission clips hand back to
 * menu music through Invoke once their clip length has passed. Muting works on two scopes: the
 * fixed set of assigned sources, and every AudioSource found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour {

	public static AudioManager instance;
	private int previousLevel;

	#region Audios
	public AudioSource buttonClickSound;
	public AudioSource gameOverCrashSound;
	public AudioSource gameOverTimeUpSound;
	public AudioSource checkpointSound;
	public AudioSource timerSound;
	public AudioSource gameplayMusic;
	public AudioSource mainMenuMusic;
	public AudioSource missionSuccessful;
	public AudioSource explodeSound;
	public AudioSource dustbinHitSound;
	public AudioSource[] trafficSound;
	public AudioSource carHitSound;
    public AudioSource cameraWooshSound;
	public AudioSource starSound;
	public AudioSource itemUnlockedSound;
	public AudioSource cashAdditionSound;
	#endregion

	void Awake () 
	{
		// The mute setting is applied before the singleton is claimed. A later copy that arrives
		// with a new scene is destroyed, so the first instance's sources stay the ones in use.
		if(instance == null)
		{
			MuteUnmuteAudio();
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start () 
    {
        int level = Application.loadedLevel;

        // Scene index 2 is treated as gameplay: gameplay music starts and the mute setting is
        // pushed to every source in that scene.
        if (level == 2)
        {
            PlayGameplaySTK();
            MuteGamePlayWhenAudioIsStopped();
        }

        previousLevel = level;
    }

	#region Music Play
    internal void PlayGameplaySTK()
    {
        if (missionSuccessful.isPlaying)
        {
            missionSuccessful.Stop();
        }

        gameplayMusic.gameObject.SetActive(true);
        gameplayMusic.Play();

        mainMenuMusic.gameObject.SetActive(false);
    }

    internal void PlayTrafficSound()
    {
        // With int arguments Random.Range excludes the upper bound, so any index from 0 to
        // Length-1 can be picked. An empty array gives index 0 and fails on the next line.
        int value = Random.Range(0, trafficSound.Length);
        trafficSound[value].Play();
    }

    internal void MuteTrafficSound(bool mute)
    {
        for (int i = 0; i < trafficSound.Length; i++)
        {
            trafficSound[i].mute = mute;
        }
    }

    internal void PlayMainMenuSTK()
    {
        gameplayMusic.gameObject.SetActive(false);
        mainMenuMusic.gameObject.SetActive(true);

        if (!mainMenuMusic.isPlaying)
        {
            mainMenuMusic.Play();
        }
    }

    internal void StopMainMenuSTK()
    {
        mainMenuMusic.gameObject.SetActive(false);
    }

    internal void StopGameplaySTK()
    {
        if (missionSuccessful.isPlaying)
        {
            missionSuccessful.Stop();
        }
        gameplayMusic.gameObject.SetActive(false);
         mainMenuMusic.gameObject.SetActive(false);
    }

    internal void PlayMissionSuccessMusic()
    {
        missionSuccessful.Play();
        gameplayMusic.gameObject.SetActive(false);
        // Invoke runs on scaled time, so while Time.timeScale is 0 the switch back to menu music
        // waits until time runs again.
        Invoke("PlayMainMenuSTK", missionSuccessful.clip.length);
    }

    internal void PlayGameOverTimeUp()
    {
        gameOverTimeUpSound.Play();
        gameplayMusic.gameObject.SetActive(false);
        Invoke("PlayMainMenuSTK", gameOverTimeUpSound.clip.length);
    }

    internal void PlayGameOverCrashSound()
    {
        gameOverCrashSound.Play();
        gameplayMusic.gameObject.SetActive(false);
        Invoke("PlayMainMenuSTK", gameOverCrashSound.clip.length);
    }

    void OnLevelWasLoaded(int level)
    {
        previousLevel = level;
    }

    internal void MuteUnmuteAudio()
    {
        bool status = false;


        // Sources are muted unless Game.musicMuted equals 1. For example, 0 gives status true and
        // mutes all of them.
        status = Game.musicMuted == 1 ? false : true;

        buttonClickSound.mute = status;
        gameOverCrashSound.mute = status;
        gameOverTimeUpSound.mute = status;
        checkpointSound.mute = status;
        timerSound.mute = status;
        gameplayMusic.mute = status;
        mainMenuMusic.mute = status;
        missionSuccessful.mute = status;
        explodeSound.mute = status;
        dustbinHitSound.mute = status;
        MuteTrafficSound(status);
        carHitSound.mute = status;
        cameraWooshSound.mute = status;
        starSound.mute = status;
        itemUnlockedSound.mute = status;
        cashAdditionSound.mute = status;
    }

    internal void MuteGamePlayWhenAudioIsStopped()
    {
        bool status = Game.musicMuted == 1 ? false : true;

        // This reaches sources this class does not hold, such as those on gameplay objects.
        // FindObjectsOfType returns only active ones.
        AudioSource[] allAudios = FindObjectsOfType<AudioSource>();

        foreach (var sound in allAudios)
        {
            sound.mute = status;
        }
    }


    internal void MuteGamePlay()
    {
        bool status = Game.musicMuted == 1 ? true : false;

		// Does nothing unless Game.musicMuted is 1; in that case it mutes every active source in
		// the scene.
		if (status == false) {
			return;
		}

        AudioSource[] allAudios = FindObjectsOfType<AudioSource>();

		foreach (var sound in allAudios)
		{
			sound.mute = status;
		}
    }

    internal void UnmuteMuteGamePlay()
    {
        bool status = Game.musicMuted == 1 ? true : false;

        // Also runs only when Game.musicMuted is 1, and undoes MuteGamePlay by unmuting every
        // active source.
        if (status == false)
        {
            return;
        }

        AudioSource[] allAudios = FindObjectsOfType<AudioSource>();

        foreach (var sound in allAudios)
        {
            sound.mute = false;
        }
    }

	#endregion
}
