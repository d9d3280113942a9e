using UnityEngine;
using UnityEngine.Networking;

public class Camera_Networking : NetworkBehaviour
{
	Rigidbody localRigidBody;

	Transform MainCamera;     
	Vector3 CameraOffset;   

	float CameraHeight = 5f;   
	float CameraDistance = 7f;    

	void Start()
	{
		localRigidBody = GetComponent<Rigidbody>();         

		CameraOffset = new Vector3(0, CameraHeight, -CameraDistance);    
		MainCamera = Camera.main.transform;   

		if (!isLocalPlayer)
		{
			// Only this component is removed on remote cars; the car stays.
			Destroy(this);
			return;
		}

		// After the check, so only the local car places the camera; remote cars leave it alone.
		MoveCamera();
	}

	void MoveCamera()
	{
		MainCamera.position = transform.position;
		MainCamera.rotation = transform.rotation;
		// The offset is in the car's local space: 5 up and 7 behind.
		MainCamera.Translate(CameraOffset);
		MainCamera.LookAt(transform);
	}

	void Update()
	{
		
	}
}
