/*
 * Acts as a splash step: it waits about three seconds (two by Invoke, one in the coroutine), then
 * loads scene 1 asynchronously. Progress such as 0.45 shows as "Loading... 45%".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intro : MonoBehaviour {
    AsyncOperation ao;

    [SerializeField]
    Text loading;
    // Use this for initialization
    void Start ()
    {
        Invoke("LoadGame", 2f);
	}

    void LoadGame()
    {
        StartCoroutine(LoadLevelProgress());
    }

    IEnumerator LoadLevelProgress()
    {
        yield return new WaitForSeconds(1f);

        ao = SceneManager.LoadSceneAsync(1);

        while (!ao.isDone)
        {
            
            loading.text = "Loading... " + (ao.progress * 100).ToString("00") + "%";
            yield return null;
        }
    }
}
