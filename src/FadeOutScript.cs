using System.Collections;
using UnityEngine;

public class FadeOutScript : MonoSingleton<FadeOutScript> {
	
	void Awake()
    {
        MonoSingleton<FadeOutScript>.Instance = this;

    }

    public void FadeOut()
    {
        StartCoroutine(DoFade());
    }

    IEnumerator DoFade()
    {
        //change the second value in loop for different fade time

        CanvasGroup canvas = GetComponent<CanvasGroup>();
        while (canvas.alpha > 0)
        {
            canvas.alpha -= Time.deltaTime * 0.05f;
            yield return null;
        }
        yield return null;
    }

    public void FadeIn()
    {
        StartCoroutine(DoFadeIn());
    }

    IEnumerator DoFadeIn()
    {
        CanvasGroup canvas = GetComponent<CanvasGroup>();
        canvas.interactable = true;
        //change the second value in loop for different fade time
        while (canvas.alpha < 1)
        {
            canvas.alpha += Time.deltaTime * 0.05f;
            yield return null;
        }
        yield return null;
    }
}
