using UnityEngine;
using UnityEngine.UI;
public class SmokeManager : MonoBehaviour
{
	ParticleSystem parts;

	public Slider slider; 
	// Start is called before the first frame update
	void Start()
	{
		parts = GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	void Update()
	{
		parts.startSize = slider.value + 2;
		parts.startSpeed = slider.value + 1;
	}
}
