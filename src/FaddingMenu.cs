/*
 * A singleton that fades a canvas group up to opaque and back down, taking twice
 * Variables.fadding_time, and blocks UI clicks while the fade runs. Awake adds the group fully
 * transparent, so FadeInOutEffect must not run before Awake.
 */
using UnityEngine;
using System.Collections;

public class FaddingMenu : SingletonForScripts<FaddingMenu>
{
    CanvasGroup canvasGroup;

    public override void Awake()
    {
        base.Awake();
        canvasGroup = gameObject.AddComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
    }

    public void FadeInOutEffect()
    {
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        canvasGroup.blocksRaycasts = true;
        for (float t = 0f; t < Variables.fadding_time; t += Time.deltaTime)
        {
            // With fadding_time 0.5, at t = 0.25 alpha is 0.5.
            canvasGroup.alpha = t / Variables.fadding_time;
            yield return null;
        }
        for (float t = 0f; t < Variables.fadding_time; t += Time.deltaTime)
        {
            canvasGroup.alpha = 1f - t / Variables.fadding_time;
            yield return null;
        }
        // The loops end one frame short of their ends, so alpha is forced to zero here.
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
    }
}
