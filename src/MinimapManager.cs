/*
 * Turns each car's straight-line distance to the finish line into a feet count shown on a slider,
 * and for the player also as text. A car's display stops updating for good once it comes within 10
 * units of the line.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MinimapManager : MonoBehaviour
{
    public GameObject _PlayerCar;
    public GameObject _AiCar;
    public GameObject FinishLine;

    float playerDist;

    float AiDist;

    public Slider _playerSlider;
    public Slider _aiSlider;
    public Text playerFeet;
    
    bool _iscollide;
    bool _isaicollide;

    void Start()
    {
        
    }

    void Update()
    {
        playerDist =Vector3.Distance(_PlayerCar.transform.position, FinishLine.transform.position);       
            // Example: at 120 units, (350 - 120) * 10 = 2300, rounded to an int and divided by 2.3
            // gives 1000, shown as 999 Ft.
            float feetObtain = Convert.ToInt32((350 - playerDist) * 10) / 2.3f;
    
            if (playerDist <= 10)
            {
                _iscollide = true;
            }
    
            int feetValue = (int)(feetObtain - 1);
    
            if (!_iscollide)
            {
                _playerSlider.value = feetValue;
                playerFeet.text = feetValue + " Ft";
            }
        

        AiDist = Vector3.Distance(_AiCar.transform.position, FinishLine.transform.position);
        float aiFeetObtain = Convert.ToInt32((350 - AiDist) * 10) / 2.3f;

        if(AiDist <= 10)
        {
            _isaicollide = true;
        }

        if (!_isaicollide)
            _aiSlider.value = (int)(aiFeetObtain - 1);

    }
}
