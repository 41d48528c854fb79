/*
 * Runs a bus-selection screen where bus 1 is always playable and bus 2 must be bought once with
 * saved cash. Cash and ownership persist in PlayerPrefs under "UserCash" and "Bus2Status", while
 * the active state of the locked overlay decides whether bus 2 can be picked. Clicking the lock
 * opens a buy or not-enough-cash dialog; dismissing either restores the lock, and confirming
 * deducts the price and saves ownership.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestBusScriptHandler : MonoBehaviour {

	public GameObject locked;
	public GameObject BuyDialog;
	public Text cashText;
	public GameObject NotEnoughCashDialog;
	public GameObject videoButton;
	
	private GameObject Bus2PriceText;

	private int busPrice = 10000;

	void Awake(){
	}
	// Use this for initialization
	void Start () { 
		cashText.text =  " " + PlayerPrefs.GetInt ("UserCash");
		if(PlayerPrefs.GetInt("Bus2Status")==1){
			locked.SetActive(false);
		}

		Bus2PriceText = GameObject.Find("BusPrice");
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void fork1Clicked(){
		PlayerPrefs.SetInt("SelectedBus",1);
		Application.LoadLevel("demo_level");
	}

	public void fork2Clicked(){
		// Only the overlay is checked here, and Start hides it once Bus2Status is 1.
		if(!locked.activeInHierarchy){
			PlayerPrefs.SetInt ("SelectedBus", 2);
			Application.LoadLevel ("demo_level");
		}
	}

	public void unLockedButtonClicked(){
		int purse = PlayerPrefs.GetInt("UserCash");
		if (purse >= busPrice) {
			BuyDialog.SetActive(true);
			locked.SetActive(false);
		} else {
			NotEnoughCashDialog.SetActive(true);
			locked.SetActive(false);
		}
	}

	public void OkButtonNotEnoughCash(){
		NotEnoughCashDialog.SetActive(false);
		locked.SetActive(true);
	}

	public void NoButtonClickedBuyDialog(){
		BuyDialog.SetActive(false);
		locked.SetActive(true);
	}

	public void YesButtonClickedBuyDialog(){
		BuyDialog.SetActive(false);
		PlayerPrefs.SetInt("Bus2Status",1);
		int purse = PlayerPrefs.GetInt("UserCash");
		// Example: 12000 cash leaves 2000 after buying at the price of 10000.
		purse -= busPrice;
		PlayerPrefs.SetInt("UserCash",purse);
		cashText.text = purse + string.Empty;
		locked.SetActive(false);
	}

	public void BackButtonClicked(){
		Application.LoadLevel ("LevelSelection");
	}
}
