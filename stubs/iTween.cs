// A small working replacement for the iTween plug-in: only what PathExample calls, done for real.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	Hashtable args;
	float elapsed;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Runs "path" at even speed ("linear") from its first point to its last, over and over ("loop").
	public static void MoveTo (GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

	public static void DrawPath (Transform[] path) {
		for (int i = 1; i < path.Length; i++) {
			Gizmos.DrawLine(path[i - 1].position, path[i].position);
		}
	}

	void Update () {
		var path = (Transform[])args["path"];
		float time = Convert.ToSingle(args["time"]);
		elapsed = (elapsed + Time.deltaTime) % time;
		var legs = path.Skip(1).Select((to, i) => Vector2.Distance(path[i].position, to.position)).ToList();
		float along = legs.Sum() * elapsed / time;
		int leg = 0;
		for (; leg + 1 < legs.Count && along > legs[leg]; leg++) {
			along -= legs[leg];
		}
		Vector2 from = path[leg].position, to = path[leg + 1].position;
		transform.position = Vector2.MoveTowards(from, to, along);
		if (Equals(args["orienttopath"], true)) {
			// Turns its local up toward its way, over "looktime" seconds.
			float turn = ((Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg - 90f - transform.rotation.z) % 360f + 540f) % 360f - 180f;
			transform.rotation.z += turn * Math.Min(1f, Time.deltaTime / Convert.ToSingle(args["looktime"]));
		}
	}
}
