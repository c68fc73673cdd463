using UnityEngine;

/// <summary>
/// Applies the saved sound and music mute settings to every AudioSource tagged "sound" or "music".
/// </summary>
public class AudioButtonSettings : MonoBehaviour
{

    private bool isSoundOff = false;
    private bool isMusicOff = false;
    public GameObject soundButton  = null;
    public GameObject musicButton = null;
    public GUIText soundLabel;
    public GUIText musicLabel;

    public static AudioButtonSettings instance = null;

    void Awake()
    {
        // set the singleton instance
        instance = this;

        // Stored 1 means audio on, so the missing-key default of 1 starts with both sound and
        // music enabled.
        isSoundOff = (PlayerPrefs.GetInt("soundMute", 1) == 0); // get 1 as true and 0 as false
        isMusicOff = (PlayerPrefs.GetInt("musicMute", 1) == 0);

        CheckSound(); // update the sount state
        CheckMusic(); // update the sount state
    }

    void CheckSound()
    {
        // Only objects that exist and are active when this runs are muted; sources spawned later
        // keep their own setting until the next check.
        foreach (GameObject audioObject in GameObject.FindGameObjectsWithTag("sound"))
        { // find all sound objects
            // Every object with this tag must carry an AudioSource, or GetComponent returns null
            // and this line throws.
            audioObject.GetComponent<AudioSource>().mute = isSoundOff; // mute the sound
        }

        if (soundLabel) soundLabel.text = isSoundOff ? "Off" : "On";
        if (soundButton) Debug.Log("Toggle Sound");
    }

    void CheckMusic()
    {
        foreach (GameObject audioObject in GameObject.FindGameObjectsWithTag("music"))
        { // find all music objects
            audioObject.GetComponent<AudioSource>().mute = isMusicOff; // mute the music
        }

        if (musicLabel) musicLabel.text = isMusicOff ? "Off" : "On";
        if (musicButton) Debug.Log("Toggle Music");
    }

    internal void ToggleSound()
    {
        isSoundOff = !isSoundOff;
        CheckSound();
        // Saved after the state has been applied, using the inverted encoding: 0 means muted.
        PlayerPrefs.SetInt("soundMute", isSoundOff ? 0 : 1); // save 1 for true and 0 for false
    }

    internal void ToggleMusic()
    {
        isMusicOff = !isMusicOff;
        CheckMusic();
        PlayerPrefs.SetInt("musicMute", isMusicOff ? 0 : 1); // save 1 for true and 0 for false
    }

    /// <summary>
    /// Clearing the static reference stops callers from reaching a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
    }
}
