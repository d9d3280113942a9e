/*
 * Turns on driving, camera, UI and camera script only on the copy the local client owns, so other
 * clients' copies stay passive.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Player_NetworkSetup : NetworkBehaviour
{
    [SerializeField]
    GameObject LevelManager;
    [SerializeField]
    Camera PlayerCamera;
    [SerializeField]
    GameObject Canvas;
    // Use this for initialization
    void Start()
    {
        if (isLocalPlayer)
        {
            GetComponent<CarController>().enabled = true;
            LevelManager.SetActive(true);
            PlayerCamera.enabled = true;
            Canvas.SetActive(true);
            GetComponent<Camera_Networking>().enabled = true;
        }
    }
    void UNetVersion()
    {

    }
    /// <summary>
    /// Returning false sends no state data for this component; OnDeserialize reads nothing in turn.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {

    }
}
