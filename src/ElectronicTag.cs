using UnityEngine;
using System.Collections;

/// <summary>
/// Needs a trigger collider; sticks to the first Fish it enters.
/// </summary>
public class ElectronicTag : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(DestroyIfUnattached());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Fish") {
			this.transform.parent = other.transform;
			// Disabled so later fish cannot re-parent an attached tag.
			this.collider.enabled = false;
		}
	}

	/// <summary>
	/// A tag not parented to a fish within 0.2 seconds is removed.
	/// </summary>
	IEnumerator DestroyIfUnattached() {
		yield return new WaitForSeconds(0.2f);
		if (transform.parent == null) {
			Destroy(gameObject);
		}
	}

}
