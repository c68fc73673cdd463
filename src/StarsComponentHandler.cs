/*
 * Shows the rating on the result screen. DeactivateStars hides every star and the holder.
 * UpdateStars re-activates the holder and pops the earned stars in one after another with a scale
 * tween and a sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the earned rating stars.
/// </summary>
public class StarsComponentHandler : MonoBehaviour
{
    public GameObject[] stars;

    void Start()
    {

    }

    internal void UpdateStars(int count)
    {
        // The object must be active before StartCoroutine, because Unity cannot start a coroutine
        // on an inactive object.
        gameObject.SetActive(true);
        StartCoroutine(EnableStarsDelayed(count));
    }

    internal void DeactivateStars()
    {
        for (int i = 0; i < stars.Length; ++i)
        {
            stars[i].SetActive(false);
        }
        gameObject.SetActive(false);
    }

    IEnumerator EnableStarsDelayed(int count)
    {
        gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);

        // count must not exceed stars.Length. With 3 stars they start at 0.7, 1.05 and 1.4 s, each
        // shrinking from 40 times size over 0.3 s.
        for (int i = 0; i < count; ++i)
        {
            stars[i].SetActive(true);
            iTween.ScaleFrom(stars[i].gameObject, Vector3.one * 40, 0.3f);
            AudioManager.instance.starSound.Play();
            yield return new WaitForSeconds(0.35f);
        }
    }

}
