/*
 * Moves the object every frame along a direction picked at random once at start.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {

	public bool gravity;
	private Vector3 dir;
	public float speed = 30;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;

	void Start(){
		// Random components are normalized, then masked per axis by axis and offset by baseDir, so
		// the final length, scaled by speed, can differ from one.
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
		dir.Scale(axis);
		dir += baseDir;
	}

	void Update () {
		transform.Translate(dir * speed * Time.deltaTime);
		if(gravity)
			transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
