/*
 * When enabled, reveals this object's children one per second with a click sound, then brings the
 * next button in and moves the butons group out.
 */
using UnityEngine;
using System.Collections;

public class activeChilds : MonoBehaviour
{
    /// <summary>
    /// Runs on every enable, so re-enabling the object restarts the reveal.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine("activeObj");

    }
    IEnumerator activeObj()
    {
        // With three children the last one appears after 3 s, and the buttons move 0.1 s later.
        for (int i = 0; i < transform.childCount; i++)
        {
            yield return new WaitForSeconds(1f);
            GameObject.Find("click").GetComponent<AudioSource>().Play();
            transform.GetChild(i).gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);
        Debug.Log("next");
        iTween.MoveTo(GameObject.Find("next"), iTween.Hash("x", 4.27f, "y", 1.95f, "easetype", iTween.EaseType.easeInOutBounce, "time", 1f));
        // Only x changes, moving butons to x = -15.
        iTween.MoveTo(GameObject.Find("butons"), iTween.Hash("x", -15f, "easetype", iTween.EaseType.easeInOutBounce, "time", 1f));
    }

}
