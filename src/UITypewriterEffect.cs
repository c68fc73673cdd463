/*
 * Reveals the sentence in the attached Text one character at a time, starting startDelay seconds
 * after Start. StopTypeWriter cuts typing short and shows the whole sentence at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;

public class UITypewriterEffect : MonoBehaviour
{
    Text mText;

    private bool startTyping;
    internal string sentence = "Please use this code to reset the password for the Microsoft account...";
    public float typeDelay = 0.5f;

    public float startDelay;


    void Awake()
    {
        mText = GetComponent<Text>();
        // Wrapping lets the partly typed text flow onto new lines as it grows.
        mText.horizontalOverflow = HorizontalWrapMode.Wrap;
        mText.verticalOverflow = VerticalWrapMode.Overflow;
    }

    void Start()
    {
        StartTypeWriter();
    }
    IEnumerator SimulateEffect()
    {
        var sb = new StringBuilder();
        mText.text = sb.ToString();
        startTyping = true;
        yield return new WaitForSeconds(startDelay);
        // Typing always lasts about one second: a 50-character sentence waits 0.02 s per
        // character. An empty sentence skips the loop.
        float mDelay = 1.0f / sentence.Length;

        for (int i = 0; i < sentence.Length; i++)
        {
            sb.Append(sentence[i]);
            mText.text = sb.ToString();
            yield return new WaitForSeconds(mDelay);
        }
        startTyping = false;
    }


    internal void StopTypeWriter()
    {
        // Once typing has finished, this does nothing.
        if (startTyping == true)
        {
            StopAllCoroutines();
            mText.text = sentence;
            startTyping = false;
        }
    }

    internal void StartTypeWriter()
    {
        StartCoroutine(SimulateEffect());
    }

    internal void DisplayText(string mMessage)
    {
        mText.text = mMessage;
    }






}
