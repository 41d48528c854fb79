/*
 * Relays throttle, steering and handbrake input to the CarController found in the scene.
 */
using UnityEngine;

public class MainCarController : MonoBehaviour {

	public GameObject drivebutton;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setRaceValue(float race)
	{
		// Each call searches the scene again, and no reference is kept between calls.
		FindObjectOfType<CarController> ().setRaceValue (race);
	}

	public void setBrake(float brake)
	{
		FindObjectOfType<CarController> ().handBrake (brake);
	}

	public void isBrake(bool isBrake)
	{
		FindObjectOfType<CarController> ().ishandBrake (isBrake);
	}

	public void setsteerValue(float steer)
	{
		FindObjectOfType<CarController> ().setSteerValue (steer);
	}
}
