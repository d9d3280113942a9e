/*
 * Glides the menu camera to one of several preset transforms. ChangePosition sets the target and a
 * two-second window. Update then eases position and rotation toward it by deltaTime × 2 each
 * frame, about 3% of the remaining gap at 60 fps, and stops when the window ends.
 */
using UnityEngine;

public class MenuCameraPositions : MonoSingleton<MenuCameraPositions> {

    public Transform[] CameraPositions;
    public int _newpos;
    public bool _ismoveCamera;
    private float _timer;
	
	void Start ()
    {
		
	}

    void Awake()
    {
        MonoSingleton<MenuCameraPositions>.Instance = this;
    }

    void Update()
    {
        if (_ismoveCamera)
        {
            transform.position = Vector3.Lerp(transform.position, CameraPositions[_newpos].transform.position, Time.deltaTime * 2.0f);
            transform.rotation = Quaternion.Lerp(transform.rotation, CameraPositions[_newpos].transform.rotation, Time.deltaTime * 2.0f);

            if ((_timer -= Time.deltaTime) <= 0.0f)
            {
                _ismoveCamera = false;
            }
        }
    }

    public void ChangePosition(int pos)
    {
        _newpos = pos;
        _timer = 2.0f;
        _ismoveCamera = true;
    }
}
