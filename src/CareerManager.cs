using UnityEngine;
using UnityEngine.UI;

public class CareerManager : MonoSingleton<CareerManager>
{
    // Indexed by each button's CarrerLocker.LevelID, which is its career's id.
    public Button[] CareerButtons;
    public int CareerID;
    public Text CareerName, CareerFee, CareerAward;

    void Awake()
    {
        Instance = this;
    }

    public void OpenCareerMap(int id)
    {
        CareerID = id;
        CareerDesciption career = DataController.Instance.getCareerDetails(id);
        CareerName.text = career.Name + " CAREER";
        CareerFee.text = "ENTRY FEE: " + career.Entryfee;
        CareerAward.text = "AWARD: " + career.Award;
    }

    // Re-enables the career buttons so their lockers read the unlocked careers again.
    public void checkMap()
    {
        foreach (Button button in CareerButtons)
        {
            if (button != null && button.gameObject.activeSelf)
            {
                button.gameObject.SetActive(false);
                button.gameObject.SetActive(true);
            }
        }
    }
}
