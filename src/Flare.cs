/*
 * On reaching its target, spawns the light object and then destroys itself.
 */
using UnityEngine;

public class Flare : Projectile {

	public GameObject bigLight;

	override public void contact() {
		Instantiate(bigLight, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
