/*
 * Each frame, turns a wheel collider's rpm into a blend value clamped to 0..BlurMolt and writes it
 * to "_Blend" on the listed materials of this object's renderer. Start picks the collider from
 * GetSpeedFormThis or from this object, and Awake puts index 0 into an empty IDMat.
 */
using UnityEngine;

public class BlurredTires : MonoBehaviour
 {
	private WheelCollider wheelCollider;
	
	public static bool active = true;
	/// <summary>
	/// Static, so every instance writes the same field, and other code reading it sees whichever
	/// instance updated last.
	/// </summary>
	public static float blend;
	
	[W_Header("Blurred Tires", "", 16)]
	public string space1 = string.Empty;
	[W_ToolTip("-Optional\nDrag here the WheelCollider where to get wheel speed (rpm) if this transform not have one")]
	public WheelCollider GetSpeedFormThis;
	
	[W_ToolTip("Fade to blur multipler speed\nHow fast blend from normal to blurred texture")]
	public float BlurSpeed = 1;
	[W_ToolTip("Blur quantity and texture stretch multiplier")]
	public float BlurMolt  = 1;
	public System.Collections.Generic.List<int> IDMat;
	
	void Awake ()
 	{
		if (IDMat.Count == 0)
 		{
			IDMat.Add (0);
		}
	}
	
	void Start()
 	{
		if (!GetSpeedFormThis)
 		{
			wheelCollider = GetComponent<WheelCollider>();
		}else{
			wheelCollider = GetSpeedFormThis;	
		}
	}
	
	void Update()
 	{
		if (active)
 		{
			// Uses the size of rpm, so rpm -100 with BlurSpeed 1 gives 100 / 50 * 1 = 2, which the
			// clamp cuts to 1 when BlurMolt is 1.
			if (wheelCollider.rpm > 0){
				blend = wheelCollider.rpm / 50f * BlurSpeed;
			}else{
				blend =-wheelCollider.rpm / 50f * BlurSpeed;
			}
			blend = Mathf.Clamp(blend, 0f, BlurMolt);					
		}else{
			blend = 0f;
		}
		BlurSpeed = Mathf.Min(BlurSpeed, 5);	
		
		foreach(int i in IDMat)
		{
			GetComponent<Renderer>().materials[i].SetFloat("_Blend", blend);	
		}			
	}			
}
