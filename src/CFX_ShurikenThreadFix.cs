/*
 * On enable, stops and clears every child particle system, then plays them all again one frame
 * later.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {

	ParticleSystem[] systems;

	void OnEnable()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(var ps in systems)
		{
			ps.Stop(true);
			ps.Clear(true);
		}
		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame()
	{
		yield return null;
		foreach(var ps in systems)
			ps.Play(true);
	}
}
