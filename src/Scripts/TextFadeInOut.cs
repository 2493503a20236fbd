/*
 * Fades a GUIText's alpha in and out without end. StartFading runs Fade from 0 to 1 and back, each
 * taking fadeDuration seconds, then calls itself again. Fade keeps the RGB colour and advances t
 * by deltaTime divided by the duration each frame.
 */
using UnityEngine;
using System.Collections;

public class TextFadeInOut : MonoBehaviour 
{
    private GUIText gt;
    public float fadeDuration = 2f;

	void Start () 
    {
        gt = gameObject.GetComponent<GUIText>();
        StartCoroutine(StartFading());
	}

    private IEnumerator StartFading()
    {
        yield return StartCoroutine(Fade(0f, 1f, fadeDuration));

        yield return StartCoroutine(Fade(1f, 0f, fadeDuration));

        yield return StartCoroutine(StartFading());
    }

    IEnumerator Fade(float startLevel, float endLevel, float time)
    {
        float speed = 1.0f / time;
        for (float t = 0.0f; t < 1.0; t += Time.deltaTime * speed)
        {
            float a = Mathf.Lerp(startLevel, endLevel, t);
            gt.color = new Color(gt.color.r, gt.color.g, gt.color.b, a);
            yield return 0;
        }
    }
}
