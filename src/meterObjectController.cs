/*
 * Copies the first CarController found in the scene onto UI text every frame, showing its speed,
 * gear and rounded rpm.
 */
using UnityEngine;
using UnityEngine.UI;

public class meterObjectController : MonoBehaviour {


	public Text Speed;
	public Text Gear;
	public Text RpmText;
	public Image racingMeter;


	// Use this for initialization
	void Start () {
		racingMeter.fillAmount = 0.170f;

	}
	
	// Update is called once per frame
	void Update (){
		// Scaled by 3.6 and rounded, so a speed of 10 shows as 36.
		float speed = Mathf.Round(FindObjectOfType<CarController>().speed*3.6f);
		Speed.text = speed+"";
		Gear.text = FindObjectOfType<CarController>().dispGear + "";
		RpmText.text = Mathf.Round (FindObjectOfType<CarController>().rpm)+"";
	
	}


}
