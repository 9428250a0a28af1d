/*
 * On reaching its target, spawns the static tag object and then destroys itself.
 */
using UnityEngine;

public class ETagProjectile : Projectile {
	
	public Transform staticTag;
	
	override public void contact() {
		Instantiate(staticTag, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
