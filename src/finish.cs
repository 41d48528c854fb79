using UnityEngine;

public class finish : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Player contact ends the level, and the Rigidbody two parents up is made kinematic to stop
	/// the bus.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Collider>().tag.Equals("Player")) {
			FindObjectOfType<GameplayScript> ().ShowGameComplete ();
			other.gameObject.transform.parent.parent.GetComponent<Rigidbody> ().isKinematic = true;
		}
	}
}
