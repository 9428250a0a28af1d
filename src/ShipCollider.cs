/*
 * Ends the game when this object's trigger touches a collider tagged Fish, shows the win or lose
 * text from the Ship flags, and reloads Level1 on Esc once either flag is set.
 */
using UnityEngine;

public class ShipCollider : MonoBehaviour {
	public GameObject gameOverText;
	public GameObject gameWonText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Ship.gameOver || Ship.gameWon) {
			if (Input.GetButtonUp("Esc")) {
				Application.LoadLevel ("Level1");
			}
		}
		if (Ship.gameWon) {
			gameWonText.SetActive(true);
			return;
		}
		if (Ship.gameOver) {
			gameOverText.SetActive(true);
		} 
	}

	void OnTriggerEnter(Collider other) {
			if (other.tag == "Fish") {
			Debug.Log("Touching fish!");
			Ship.gameOver = true;
		}
	}
}
