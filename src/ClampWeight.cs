/*
 * Acts as a stop trigger for the weight: a "Weight" collider ends dragging in the gameplay
 * controller, and a "VisualCollider" ends the visual weight movement that Start switches on.
 */
using UnityEngine;

public class ClampWeight : MonoBehaviour {
    bool weightmove;
    // Use this for initialization
    void Start () {
        MonoSingleton<GameManager>.Instance.VisualWeightMove = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Weight")
        {
            MonoSingleton<GamePlayController>.Instance.DragWeight = false;
        }
        if(other.gameObject.tag== "VisualCollider")
        {
            MonoSingleton<GameManager>.Instance.VisualWeightMove = false;
        }
    }
}
