/*
 * Reacts to cars entering the finish trigger by updating the shared GamePlayController_NetWorking
 * instance. NowaitForOpponent starts false and becomes true after any crossing, so the first car
 * to arrive colors Line, green for the player and red for the AI, while the second car clears
 * IsTimerCounter instead. A player crossing also sets stopcar and hides the race timer text, and
 * every crossing calls SetTimer with whether the crossing car was the player.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// FILE: FinishLine_Networking.cs
// The script attached to "FinishLine" to detect crossing the finish line
//------------------------------------------------------------------------------
public class FinishLine_Networking : MonoBehaviour
{
    /// <summary>
    /// False until some car has crossed, so true means the current crossing is the second one.
    /// </summary>
    bool NowaitForOpponent; 
    
    public GameObject Line;

    void Start()
    {
        NowaitForOpponent = false;
    }

    public void OnTriggerEnter(Collider other)
    {
        // When the Player Car cross the FinishLine
        if (other.gameObject.tag == "Player")
        {
            MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.stopcar = true;
            MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.RaceTimertxt.gameObject.SetActive(false);

            if (NowaitForOpponent)
            {
                MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.IsTimerCounter = false;
            }
            else
            {
                Line.GetComponent<Renderer>().material.color = Color.green;
            }


           MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.FinishLineCol = true;
           MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.SetTimer(true);
            NowaitForOpponent = true;
        }

        // When the AI Car cross the FinishLine
        if (other.gameObject.tag == "AICar")
        {
            if (NowaitForOpponent)
            {
                // The AI sets FinishLineCol only when it finishes second, while the player sets it
                // on every crossing.
                MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.FinishLineCol = true;
                MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.IsTimerCounter = false;
            }
            else
            {
                Line.GetComponent<Renderer>().material.color = Color.red;
            }

            MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.SetTimer(false);
            NowaitForOpponent = true;
        }
    }
}
