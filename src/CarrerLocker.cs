/*
 * Sets one career level's button to locked or unlocked each time the object is enabled. It reloads
 * career results from the data controller and matches the entry whose ID equals LevelID. Level 1's
 * own button is made interactable in every case.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarrerLocker : MonoBehaviour
{
    private CareerList _CareerData;
    public int LevelID;
    public bool enableVictory;

    void OnEnable()
    {
        _CareerData = MonoSingleton<DataController>.Instance.CareerData;
        // Results are fetched again on every enable, so the buttons reflect progress saved since
        // the menu was last shown.
        _CareerData._careerdata = MonoSingleton<DataController>.Instance.GetCareerResult();
        foreach (var career in _CareerData._careerdata)
        {
            if (career.CarrerID == LevelID)
            {
                if (career.Completed)
                {
                    // LevelID doubles as the index into CareerButtons, so button order must match
                    // career IDs. Child 0 is shown only for completed levels.
                    MonoSingleton<CareerManager>.Instance.CareerButtons[LevelID].interactable = true;
                    transform.GetChild(0).gameObject.SetActive(true);

                }
                else
                {
                    MonoSingleton<CareerManager>.Instance.CareerButtons[LevelID].interactable = false;
                }
            }
        }

        if (LevelID == 1)
        {
            this.GetComponent<Button>().interactable = true;
        }
    }
}
