/*
 * Shows the game over screen when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class GameEnd : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		print (other.gameObject.transform.parent.name);
		if (other.GetComponentInChildren<Collider> ().tag.Equals ("Player")) {
			FindObjectOfType<GameplayScript> ().ShowGameOver ();
		}
	}
}
