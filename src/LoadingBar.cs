/*
 * Shows a loading screen while the race scene, build index 2, loads additively beside the menu.
 * Activation is held back until loading completes. Then the menu objects are hidden and the scene
 * is allowed to activate.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingBar : MonoSingleton<LoadingBar>
{
    AsyncOperation ao;

    public GameObject loadingScreen;
    public Slider loadingBar;

    public Text loadingText;

    public GameObject MainObject;

    void Awake()
    {
        MonoSingleton<LoadingBar>.Instance = this;
    }

    public void LoadLevel01()
    {
        loadingBar.value = 0.0f;
        loadingScreen.SetActive(true);
        loadingText.text = "Loading....";
        StartCoroutine(LoadLevelProgress());
    }

    IEnumerator LoadLevelProgress()
    {
        yield return new WaitForSeconds(1f);

        ao = SceneManager.LoadSceneAsync(2, LoadSceneMode.Additive);

        // With activation off, Unity stops progress at 0.9, so the bar fills only to 0.9 and the
        // exact check below can release it.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {

            loadingBar.value = ao.progress;

            // From 0.8 onward the label switches to the initializing text.
            if (ao.progress >= 0.8f)
            {
                loadingText.text = "Initializing...";
            }

            if (ao.progress == 0.9f)
            {
                loadingScreen.SetActive(false);
                MainObject.SetActive(false);
                ao.allowSceneActivation = true;
            }

            Debug.Log(ao.progress);
            yield return null;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
