/*
 * Gives the object a random orientation at start, then moves it along its local axis every frame.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
	public bool gravity;
	private Vector3 dir;
	public float speed = 30;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;

	void Start(){
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
		// With rotation left at Vector3.forward only the z angle survives, a random roll about
		// forward.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}

	void Update () {
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
