/*
 * Moves the race camera between preset transforms. The chosen preset index is kept in PlayerPrefs,
 * advanced by ChangePositions and wrapped by setPosition. LateUpdate eases toward the current
 * preset, either following it with a smoothed move plus LookAt or almost snapping to it.
 * SetCameraToBack switches to preset 3 at the finish.
 */
using UnityEngine;

public class GamePlayCameraPositions : MonoSingleton<GamePlayCameraPositions> {

    public Transform[] CameraPositions;
    public Transform Cameraposition2;
    public int _newpos;
    public bool _ismoveCamera;
    private float _timer;
    int pos;
    public Transform TargetLookAt;
    const string CameraPositionPlayerPref = "Camerapositionplayerpref";
    bool isfollow, racestarts = true;
    Vector3 velocity = Vector3.zero;
    void Awake()
    {
        MonoSingleton<GamePlayCameraPositions>.Instance = this;
    }

    void Start()
    {
        pos = PlayerPrefs.GetInt(CameraPositionPlayerPref);

        if (MonoSingleton<TruckShop>.Instance.TruckTagPlacement == "Placement5")
        {
            // Trucks tagged Placement5 use Cameraposition2 in slot 1 instead of the scene's slot-1
            // transform.
            CameraPositions[1] = Cameraposition2.transform;
        }

        //for chase mode
        if (pos != 1)
        {
            isfollow = true;

        }
        else
        {
            isfollow = false;
        }

        setPosition();
    }

    void LateUpdate()
    {
        if (_ismoveCamera)
        {
            transform.position = Vector3.Lerp(transform.position, CameraPositions[_newpos].transform.position, Time.deltaTime * 2.0f);
            transform.rotation = Quaternion.Lerp(transform.rotation, CameraPositions[_newpos].transform.rotation, Time.deltaTime * 2.0f);

            // The lerp runs only until _timer reaches zero: 2 seconds after setPosition, 5 seconds
            // after SetCameraToBack.
            if ((_timer -= Time.deltaTime) <= 0.0f)
            {
                _ismoveCamera = false;
            }
        }

        if (isfollow && pos != 1)
        {
            transform.position = Vector3.SmoothDamp(transform.position, CameraPositions[_newpos].transform.position, ref velocity, 0.2f);
            transform.LookAt(TargetLookAt);
        }
        else
        {
            // With a smooth time of deltaTime × 0.01, the damping is so short that the camera
            // lands almost on the preset every frame, giving a fixed view.
            transform.position = Vector3.SmoothDamp(transform.position, CameraPositions[_newpos].transform.position, ref velocity, Time.deltaTime * 0.01f);


        }

    }

    public void SetCameraToBack()
    {
       
            // Index 3 requires CameraPositions to hold at least four entries.
            _newpos = 3;
            _timer = 5.0f;
            _ismoveCamera = true;
    }
    public void ChangePositions()
    {
        pos++;
        isfollow = true;
        Debug.Log(pos + "CameraPosition");
        // The stored value is the count before wrapping, and setPosition wraps it again on the
        // next load. For example, with four presets, 3 becomes 4 and then 0.
        PlayerPrefs.SetInt(CameraPositionPlayerPref, pos);
        setPosition();

    }

    void setPosition()
    {
        if (pos >= CameraPositions.Length)
        {
            pos = 0;
        }
        _newpos = pos;
        _timer = 2.0f;
        _ismoveCamera = true;
    }

}
