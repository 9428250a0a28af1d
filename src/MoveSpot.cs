using UnityEngine;

public class MoveSpot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 mousePos = Input.mousePosition;
		// A nonzero depth is needed; with z zero every cursor maps to the camera position.
		mousePos.z = 500f;
		Vector3 objPos = Camera.main.ScreenToWorldPoint (mousePos);
		// Keeps the object on the z = 0 play plane.
		transform.position = new Vector3 (objPos.x, objPos.y, 0f);
	}
}
