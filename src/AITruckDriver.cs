using UnityEngine;

/// <summary>
/// Runs the AI truck straight ahead once the countdown lets the race start, at
/// GamePlayController.AIVehicleSpeed read as miles per hour.
/// </summary>
public class AITruckDriver : MonoBehaviour
{
    [Tooltip("Units per second for each unit of AIVehicleSpeed (mph to metres per second).")]
    public float SpeedScale = 0.447f;
    bool driving;

    void Update()
    {
        driving |= MonoSingleton<GamePlayController>.Instance.CanDrive;
        if (driving)
        {
            transform.Translate(Vector3.forward * MonoSingleton<GamePlayController>.Instance.AIVehicleSpeed * SpeedScale * Time.deltaTime);
        }
    }
}
