using UnityEngine;

public class CreatureFish : MonoBehaviour {

	/// <summary>
	/// Set once by any trigger tagged "Tag"; never reset.
	/// </summary>
	public bool tagged = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Tag") {
			this.tagged = true;
		}
	}
}
