/*
 * Decides the race outcome from whether the player truck or the AI truck reaches the finish
 * trigger first. The first arrival colours the finish line (green for the player, red for the AI)
 * and sets NowaitForOpponent. The second arrival stops the race clock and settles IsAICarWin. Each
 * arrival records its own time through SetTimer.
 */
using UnityEngine;
public class FinishLine : MonoBehaviour
{
    /// <summary>
    /// Stays false until either vehicle crosses; after that it tells a later arrival that it came
    /// second.
    /// </summary>
    bool NowaitForOpponent;
    void Start()
    {
        NowaitForOpponent = false;
        MonoSingleton<GamePlayController>.Instance.IsAICarWin = false;

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            MonoSingleton<GamePlayController>.Instance.stopcar = true;
            MonoSingleton<GamePlayController>.Instance.RaceTimertxt.gameObject.SetActive(false);
            if (NowaitForOpponent)
            {
                // The player arriving after the AI means the AI won.
                MonoSingleton<GamePlayController>.Instance.IsAICarWin = true;
                MonoSingleton<GamePlayController>.Instance.IsTimerCounter = false;
            }
            else
            {
                MonoSingleton<GamePlayController>.Instance.FinishLine.GetComponent<Renderer>().material.color = Color.green;
            }
            MonoSingleton<GamePlayCameraPositions>.Instance.SetCameraToBack();

            MonoSingleton<GamePlayController>.Instance.FinishLineCol = true;
            MonoSingleton<GamePlayController>.Instance.SetTimer(true);
            NowaitForOpponent = true;
        }
        if (other.gameObject.tag == "AICar")
        {
            if (NowaitForOpponent)
            {
                // The AI arriving after the player confirms the player's win and ends timing.
                MonoSingleton<GamePlayController>.Instance.IsAICarWin = false;
                MonoSingleton<GamePlayController>.Instance.FinishLineCol = true;
                MonoSingleton<GamePlayController>.Instance.IsTimerCounter = false;
            }
            else
            {
                MonoSingleton<GamePlayController>.Instance.FinishLine.GetComponent<Renderer>().material.color = Color.red;
            }
            MonoSingleton<GamePlayController>.Instance.SetTimer(false);
            NowaitForOpponent = true;
        }
    }
}
