using UnityEngine;

/// <summary>
/// Jump, released, starts Level1 from this scene.
/// </summary>
public class StartScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonUp("Jump")) {
			Application.LoadLevel ("Level1");
		}
	}
}
