/*
 * Tuning panel for the selected truck's damper and transmission. On enable it reads the truck's
 * saved values from TruckShop into six sliders and their labels. Each slider's change handler
 * refreshes its own label, then writes all six current slider values back through
 * DataController.SaveGarage.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageController : MonoBehaviour {

    public float TruckHeight;
    public int TruckDamper;

    int TruckId;
    public Slider DamperSlider;
    float slidervalue;
    public Text value;
    public GameObject[] Truck;

    private GameData Truck_data;

    public Text PartName;
 
    public Slider ShiftUpSlider;
    public Slider ShiftDurationSlider;

    public Slider MaxRpmSlider;
    public Slider MinRpmSlider;
    public Slider FinalGearSlidre;

    public Text MaxValue;
    public Text MinValue;
    public Text ShiftUpValue;

    public Text ShiftDurValue;
    public Text FinalGearValue;


    
    void OnEnable()
    {

        TruckId = TruckShop.Instance.SelectedTruckID;
        TruckDamper = TruckShop.Instance.Damp;
        // Each slider set saves all six, so the truck's values are read before any is set.
        int shiftUp = TruckShop.Instance.ShiftUpRpm, minRpm = TruckShop.Instance.MinimumRPM, maxRpm = TruckShop.Instance.MaxRPM;
        float finalGear = TruckShop.Instance.FinalGear, shift = TruckShop.Instance.Shift;
        Debug.Log(TruckId);
        Debug.Log(TruckDamper);
       DamperSlider.value = TruckDamper;
        value.text = DamperSlider.value.ToString();
        // The Truck array is indexed by truck id minus one.
        Debug.Log(Truck[TruckId - 1].name);
        Debug.Log(Truck[TruckId - 1].transform.parent.transform.GetChild(0).transform.name);
        Debug.Log(DamperSlider.value);

       
        
    
        ShiftUpSlider.value = shiftUp;
        MinRpmSlider.value = minRpm;
        MaxRpmSlider.value = maxRpm;
        FinalGearSlidre.value = finalGear;
        ShiftDurationSlider.value = shift;

        // "0000" pads to four digits, so 800 shows as "0800". "000" pads to three, and "0.0" keeps
        // one decimal.
        ShiftUpValue.text = ShiftUpSlider.value.ToString("0000");
        MaxValue.text = MaxRpmSlider.value.ToString("0000");
        MinValue.text = MinRpmSlider.value.ToString("000");
        FinalGearValue.text = FinalGearSlidre.value.ToString("0.0");
        ShiftDurValue.text = ShiftDurationSlider.value.ToString("0.0"); ;

    }

    // Transmission Management
    public void MinimumRPMChange()
    {
        MinValue.text = MinRpmSlider.value.ToString("000");
        SaveValue();
    }

    public void MaximumRPMChange()
    {
        MaxValue.text = MaxRpmSlider.value.ToString("0000");
        SaveValue();
    }

    public void FinalGearChange()
    {
        FinalGearValue.text = FinalGearSlidre.value.ToString("0.0");
        SaveValue();
    }

    public void ShiftDurChange()
    {
        ShiftDurValue.text = ShiftDurationSlider.value.ToString("0.0");
        SaveValue();
    }

    public void ShiftUpChange()
    {
        ShiftUpValue.text = ShiftUpSlider.value.ToString("0000");
        SaveValue();
    }

    public void DampValueChange()
    {
       
       
        value.text = DamperSlider.value.ToString();
        SaveValue();
    }


   public void SaveValue()
    {
        
         // Integer settings are rounded up, so 2450.2 saves as 2451, while final gear and shift
         // duration stay floats. Arguments go in this order: damper, final gear, min RPM, max RPM,
         // shift duration, shift-up RPM.
         DataController.Instance.SaveGarage(Mathf.CeilToInt(DamperSlider.value), FinalGearSlidre.value, Mathf.CeilToInt(MinRpmSlider.value), Mathf.CeilToInt(MaxRpmSlider.value), ShiftDurationSlider.value, Mathf.CeilToInt(ShiftUpSlider.value));
    }

	
}
