/*
 * Draws a wire sphere of radius 0.25 at this object's position in the editor.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour {

	void OnDrawGizmos () {
		Gizmos.DrawWireSphere(transform.position, 0.25f);
	}
}
