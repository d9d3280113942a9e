/*
 * Turns the Android back key, which Unity reads as Escape in LateUpdate, into a click on this
 * object's Button; on the main menu it opens the quit prompt instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class AndroidBackButton : MonoBehaviour
{
	public bool isMainMenu;

	void Start()
	{
	}

    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isMainMenu)
            {
                gameObject.GetComponent<Button>().onClick.Invoke();
            }
            else
            {
                Message.instance.ShowResultMessage("Are you sure you want to quit?", MessageboxCase.ExitGame);
            }
        }
    }
}
