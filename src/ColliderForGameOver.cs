/*
 * Triggers game over when this object's trigger collider touches anything tagged Ground.
 */
using UnityEngine;

public class ColliderForGameOver : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
		// The tag comparison is exact and case-sensitive, and any other tag is ignored.
		if(other.tag.Equals("Ground")) {
			FindObjectOfType<GameplayScript> ().ShowGameOver ();
		}
	}
}
