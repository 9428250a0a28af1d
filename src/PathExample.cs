/*
 * At startup, moves the object along the path transforms in an endless linear iTween loop facing
 * its direction, and draws that path as a gizmo.
 */
using UnityEngine;

public class PathExample : MonoBehaviour{
	public Transform[] path;
	public float movetime;
	private bool buttonActivated = false;

	// Use this for initialization
	void Start () {
		followPath();
	}

	void OnDrawGizmos(){
		iTween.DrawPath (path);
	}

	void followPath(){
		iTween.MoveTo(gameObject,iTween.Hash("path",path,"time",movetime,"orienttopath",true,"looktime",0.2,"easetype","linear", "looptype", "loop"));
	}

	void Update () {
	
	}
}
