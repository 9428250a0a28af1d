/*
 * Base for projectiles that move toward a 2D target at speed units per second and call contact
 * once within 0.01 of it.
 */
using UnityEngine;

public abstract class Projectile : MonoBehaviour {

	public Vector2 target;
	public float speed;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (Vector2.Distance(transform.position, target) < .01f) {
			contact();
		}
	}
	public abstract void contact();
}
