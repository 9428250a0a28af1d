using UnityEngine;

/// <summary>
/// Holds a waves1 reference but does nothing with it.
/// </summary>
public class WeatherAndSuch : MonoBehaviour {

	public Transform waves1;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
