/*
 * Drives the player's ship each frame: it aims the turret at the mouse, keeps the shadows under
 * the hull, wraps the ship across the screen edges, and applies steering, thrust and braking to
 * its 2D rigidbody. A left click fires a flare, or a tag when Fire1 is held, toward the mouse
 * point. Each shot is gated by its own cooldown coroutine, which shows a text object while
 * waiting. The static gameOver and gameWon flags are shared with other scripts, and movement input
 * stops once either is set. The game is won when every fish in the array reports tagged.
 */
using UnityEngine;
using System.Collections;

public class Ship : MonoBehaviour {

	public float flareCoolDown;
	public float tagCoolDown;
	public float turnSpeed;
	public float forwardSpeed;
	public float breakDrag;
	public float maxVelocity;
	public Transform turret;
	public Transform shipShadow;
	public Transform turretShadow;
	public GameObject flare;
	public GameObject etag;

	public GameObject flareText;
	public GameObject tagText;
	public CreatureFish[] fish;

	/// <summary>
	/// Static so other scripts can read and set them; Start resets them because static values
	/// persist when a level is reloaded.
	/// </summary>
	public static bool gameOver = false;
	public static bool gameWon = false;

	private bool flaresEnabled = true;
	private bool tagsEnabled = true;

	void Start () {
		gameOver = false;
		gameWon = false;
	}
	
	void Update () {
		Vector3 mousePos = Input.mousePosition;
		Vector3 objPos = Camera.main.ScreenToWorldPoint (mousePos);
		objPos = objPos - turret.position;
		objPos.Normalize ();
		var angle = Mathf.Atan2(objPos.y,objPos.x)*Mathf.Rad2Deg;
		// Subtracting 90 turns the turret's local up axis toward the mouse, since Atan2 measures
		// the angle from the x axis.
		turret.rotation = Quaternion.Euler(0,0,angle-90);

		shipShadow.position = new Vector2(transform.position.x, transform.position.y-.05f);
		shipShadow.rotation = transform.rotation;

		turretShadow.position = new Vector2(transform.position.x, transform.position.y-.03f);

		// Wraps the ship across the play area: past ±8.7 on x it reappears at the opposite edge,
		// and on y it wraps between -5.6 and 5.8.
		if (transform.position.x < -8.7f) {
			transform.position = new Vector3(8.7f, transform.position.y, 0f);
		}
		if (transform.position.x > 8.7f) {
			transform.position = new Vector3(-8.7f, transform.position.y, 0f);
		}
		if (transform.position.y < -5.6f) {
			transform.position = new Vector3(transform.position.x, 5.8f, 0f);
		}
		if (transform.position.y > 5.8f) {
			transform.position = new Vector3(transform.position.x, -5.6f, 0f);
		}
		rigidbody2D.velocity = Vector2.ClampMagnitude(rigidbody2D.velocity, maxVelocity);
		// The clamp above still runs every frame, so once maxVelocity is zero the ship is stopped
		// on the following frames.
		if (gameOver || gameWon) {
			maxVelocity = 0f;
			return;
		}
		//Add dampening if no key is pressed.
		if (Input.GetAxis("Horizontal")==0) {
			rigidbody2D.angularDrag = 10;
		} else {
			rigidbody2D.angularDrag = .05f;
		}
		transform.rigidbody2D.AddTorque(-Input.GetAxis("Horizontal") * turnSpeed);
		if (Input.GetAxis("Vertical") > 0) {
			transform.rigidbody2D.AddForce(transform.up * forwardSpeed);
		}
		
		if (Input.GetAxis("Vertical") < 0) {
			transform.rigidbody2D.AddForce(-transform.up * (forwardSpeed/2));
		}

		if (Input.GetButton ("Jump")) {
			rigidbody2D.drag = breakDrag;
		} else {
			rigidbody2D.drag = .5f;
		}



		if (Input.GetMouseButtonDown(0) && !Input.GetButton("Fire1") && flaresEnabled){

			var flareInst = (GameObject)Instantiate(flare, transform.position, transform.rotation);
			var flareScript = flareInst.GetComponent<Flare> ();

			mousePos = Input.mousePosition;
			objPos = Camera.main.ScreenToWorldPoint (mousePos);
			flareScript.target = objPos;
			StartCoroutine(disableFlares());
		}
		if (Input.GetMouseButtonDown(0) && Input.GetButton("Fire1") && tagsEnabled){
			var tagInst = (GameObject)Instantiate (etag, transform.position, transform.rotation);
			var tagScript = tagInst.GetComponent<ETagProjectile>();

			mousePos = Input.mousePosition;
			objPos = Camera.main.ScreenToWorldPoint (mousePos);
			tagScript.target = objPos;
			StartCoroutine (disableTags());
		}
		if (allFishTagged ()) {
			gameWon = true;
				}
	}

	/// <summary>
	/// An empty fish array returns true.
	/// </summary>
	bool allFishTagged () {
		for (int i=0; i < fish.Length; i++) {
			if (fish[i].tagged == false) {
				return false;
			}
		}
		return true;
	}



	IEnumerator disableFlares () {
		flaresEnabled = false;
		flareText.renderer.enabled = true;
		yield return new WaitForSeconds (flareCoolDown);
		flaresEnabled = true;
		flareText.renderer.enabled = false;
	}

	IEnumerator disableTags () {
		tagsEnabled = false;
		tagText.renderer.enabled = true;
		yield return new WaitForSeconds (tagCoolDown);
		tagsEnabled = true;
		tagText.renderer.enabled = false;
	}
}
