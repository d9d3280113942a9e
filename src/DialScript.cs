/*
 * Drives a service gauge needle for the fuel, engine oil or gear oil of the currently selected
 * truck. Each time the object is enabled, UpdateDial reloads the inventory through SetServices and
 * maps the chosen service level to a dial percentage between 7 and 100. It then writes the label
 * and rotates the needle about Z.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialScript : MonoSingleton<DialScript>
{
    GameData Truck_data;

    //UI Text for showing services percentage
    public Text Dialtxt;

    /// <summary>
    /// Chooses which of the three stored levels, and which scale, UpdateDial uses.
    /// </summary>
    public ServicesType Service;
    [SerializeField]
    [Range(0, 100)]
    private float dialval;

    public Image knob;
    GameData TruckData;
    [Range(1, 35)]
    private float serviceLevel;
    int fullLevel;
    float percentPerUnit;

    int dieseloil;
    int engineoil;
    int gearoil;

    void Awake()
    {

        MonoSingleton<DialScript>.Instance = this;
    }

    void OnEnable()
    {
        UpdateDial();

      

    }

    /// <summary>
    /// Updates value of gearoil,engineoil and diesel from the selected truck
    /// </summary>
    public void SetServices()
    {
        Truck_data = MonoSingleton<DataController>.Instance.Truck_data;
        Truck_data._data = MonoSingleton<DataController>.Instance.Get_Data();
        // If several trucks are flagged selected, the last one in the list wins. If none is, the
        // three fields keep their earlier values, which are zero on first use.
        foreach (TruckInventory _data in Truck_data._data)
        {
            if (_data._isselected == true)
            {
                dieseloil = _data.Fuel;
                engineoil = _data.EngineOil;
                gearoil = _data.GearOil;
            }
        }
    }

    public void UpdateDial()
    {
        SetServices();

        switch (Service)
        {
            case ServicesType.Fuel:
                // Each full level times its percent-per-unit comes to about 100 (16 × 6.25 = 100,
                // 23 × 4.34 ≈ 99.8, 35 × 2.85 ≈ 99.75), so each unit below full lowers the dial by
                // one unit's share.
                fullLevel = 16;
                percentPerUnit = 6.25f;
                serviceLevel = dieseloil;
                break;

            case ServicesType.Engine:
                fullLevel = 23;
                percentPerUnit = 4.34f;
                serviceLevel = engineoil;
                break;

            case ServicesType.Gear:
                fullLevel = 35;
                percentPerUnit = 2.85f;
                serviceLevel = gearoil;
                break;
        }


        // Route Equation  y =(x-fullLevel)*percentPerUnit+100
        dialval = (serviceLevel - fullLevel) * percentPerUnit + 100;
        // Example: fuel 8 gives (8 − 16) × 6.25 + 100 = 50. Fuel 0 gives 0, which the clamp raises
        // to 7, the needle's lowest resting point.
        dialval = Mathf.Clamp(dialval, 7, 100);

        // At the floor of 7 the label reads 0%, while the needle stays at the 7 position.
        if (dialval <= 7)
        {
            Dialtxt.text = 0.ToString() + "%";
        }
        else
        {
            Dialtxt.text = (dialval) + "%";
        }

        Debug.Log("Fuel  and  dial" + serviceLevel +" "+dialval);

        // The Z angle is offset by 175 and negated, so 50% puts the needle at −225 degrees and
        // 100% at −275.
        float yRotation = -(dialval + 175);
        transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, yRotation));
    }

}
