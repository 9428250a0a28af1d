using UnityEngine;

/// <summary>
/// Empty behaviour; Flare spawns it as a GameObject where a flare lands.
/// </summary>
public class BigLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
