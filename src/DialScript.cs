using UnityEngine;
using UnityEngine.UI;

public class DialScript : MonoSingleton<DialScript>
{
    GameData Truck_data;

    //UI Text for showing services percentage
    public Text Dialtxt;

    public ServicesType Service;
    [SerializeField]
    [Range(0, 100)]
    private float dialval;

    public Image knob;
    GameData TruckData;
    [Range(1, 35)]
    private float fuel;
    int val1;
    float val2;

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
                val1 = 16;
                val2 = (6.25f);
                fuel = dieseloil;
                break;

            case ServicesType.Engine:
                val1 = 23;
                val2 = (4.34f);
                fuel = engineoil;
                break;

            case ServicesType.Gear:
                val1 = 35;
                val2 = (2.85f);
                fuel = gearoil;
                break;
        }


        // Route Equation  y =(x-val1)*val2+100
        dialval = (fuel - val1) * val2 + 100;
        dialval = Mathf.Clamp(dialval, 7, 100);

        if (dialval <= 7)
        {
            Dialtxt.text = 0.ToString() + "%";
        }
        else
        {
            Dialtxt.text = (dialval) + "%";
        }

        Debug.Log("Fuel  and  dial" + fuel +" "+dialval);

        float yRotation = -(dialval + 175);
        transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, yRotation));
    }

}
