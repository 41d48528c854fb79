using UnityEngine;
using UnityEngine.UI;

public class HorizontalScrollSnapTest : MonoBehaviour {
    public RectTransform panel;//Referencing the panel i.e the contents in the scroll view
    public Image[] btn;//reference the  buttons or images present in the panel
       
    public RectTransform center;
    public GameObject[] Buses;


    private int btnLength;
    public float[] distance;
    public float[] distPosition;
    public bool dragging;
    private int buttondistance;
    public int minbuttonNum;

    public GameObject watchVideoButton;
	public GameObject watchVideoButtonMain;

    private bool isButtonClicked;


    //Lock status
    public GameObject Locked;
    public int [] busPrices;//from bus2 0-6
    public Text BusPriceText;
    public GameObject selectButton;
    public Text carsName;
    public GameObject ownedImage;
    public GameObject demoCoin;

    public Text LevelCompletedText;
public GameObject BuyDialog;
public		GameObject NotEnoughCashDialog;
public		Text usercash;


    // Use this for initialization
    void Awake()
    {
    }
    void Start () {
		usercash.text = " "+PlayerPrefs.GetInt("UserCash",0);
        PlayerPrefs.GetInt("Bus1Status",1);
        PlayerPrefs.GetInt("Bus2Status",0);
        PlayerPrefs.GetInt("Bus3Status", 0);
        PlayerPrefs.GetInt("Bus4Status", 0);
        PlayerPrefs.GetInt("Bus5Status", 0);
        PlayerPrefs.GetInt("Bus6Status", 0);
        PlayerPrefs.GetInt("Bus7Status", 0);

        selectButton.SetActive(true);
        Locked.SetActive(false);
        isButtonClicked = false;
        ownedImage.SetActive(true);

        btnLength = btn.Length;
        distance = new float[btnLength];
        distPosition = new float[btnLength];
        demoCoin.SetActive(false);
        carsName.text = "4x4 jeep";
        LevelCompletedText.text = "" +(PlayerPrefs.GetInt("CurrentLevel", 1)-1);
        buttondistance =(int) Mathf.Abs(btn[1].GetComponent<RectTransform>().anchoredPosition.x - btn[0].GetComponent<RectTransform>().anchoredPosition.x);

#if UNITY_ANDROID
		GoogleAnalyticsV4.instance.LogScreen (Application.loadedLevelName); 
#endif
    }

    // Update is called once per frame
    void Update () {

        for(int i=0;i<btn.Length;i++)
        {
            distPosition[i] = center.position.x - btn[i].GetComponent<RectTransform>().position.x;
            distance[i] = Mathf.Abs(distPosition[i]);

            if (distPosition[i] > 1200)
            {
                float position=btn[i].GetComponent<RectTransform>().anchoredPosition.x + (btnLength * buttondistance);
                Vector2 temp = new Vector2(position, btn[i].GetComponent<RectTransform>().anchoredPosition.y);
                btn[i].GetComponent<RectTransform>().anchoredPosition = temp;
            }
            if (distPosition[i] < -1200)
            {
                float position = btn[i].GetComponent<RectTransform>().anchoredPosition.x - (btnLength * buttondistance);
                Vector2 temp = new Vector2(position, btn[i].GetComponent<RectTransform>().anchoredPosition.y);
                btn[i].GetComponent<RectTransform>().anchoredPosition = temp;
            }
        }


        float minDistance = Mathf.Min(distance);

        for(int i=0;i<btn.Length;i++)
        {
            if (minDistance == distance[i])
            {
                print("ButtonClicked : " + isButtonClicked + " : draggin : " + dragging);
                if (!isButtonClicked)
                {
                    if (dragging)
                    {
                        minbuttonNum = i;
                    }
                }
            }
        }

        if (!dragging)
        {
            LerptoButton(-btn[minbuttonNum].GetComponent<RectTransform>().anchoredPosition.x);
            Buses[minbuttonNum].SetActive(true);
        }
        setCarTexts();

    }

    void LerptoButton(float position)
    {
        float LerpPos = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 5f);
        Vector2 NewPos = new Vector2(LerpPos, panel.anchoredPosition.y);
        panel.anchoredPosition = NewPos;
    }

    public void startDrag()
    {
        dragging = true;
    }

    public void endDrag()
    {
        
        hideallBuses();
        BusStatus(minbuttonNum + 1);
        dragging = false;

       

        
    }

    void hideallBuses()
    {
        foreach(GameObject gb in Buses)
        {
            gb.SetActive(false);
        }
    }

#region Left and RightButtons
    public void LeftButtonDown()
    {
        minbuttonNum--;
        isButtonClicked = false;
        if(minbuttonNum<0)
            minbuttonNum=6;
        hideallBuses();
        Buses[minbuttonNum].SetActive(true);
        BusStatus(minbuttonNum + 1);
    }

    public void LeftButtonUp()
    {
        
    }

    public void RightButtonDown()
    {
        minbuttonNum++;
        if (minbuttonNum > 6)
            minbuttonNum = 0;
        hideallBuses();
        Buses[minbuttonNum].SetActive(true);
        isButtonClicked = false;
        BusStatus(minbuttonNum + 1);
    }

    public void RightButtonUp()
    {
        
    }
#endregion

    void BusStatus(int busNumber)
    {
        if (busNumber != 1)
        {
            int status = PlayerPrefs.GetInt("Bus" + busNumber + "Status");
            if (status == 0)
            {
                print(PlayerPrefs.GetInt("Bus" + busNumber + "Status"));
                Locked.SetActive(true);
                selectButton.SetActive(false);
                ownedImage.SetActive(false);
                demoCoin.SetActive(true);
                BusPriceText.text = "" + busPrices[busNumber - 2];
            }
            else if (status == 1)
            {
                print(PlayerPrefs.GetInt("Bus" + busNumber + "Status"));
                Locked.SetActive(false);
                selectButton.SetActive(true);
                ownedImage.SetActive(true);
                BusPriceText.text = "";
                demoCoin.SetActive(false);
                selectButton.SetActive(true);
            }
        }
        else
        {
            if (busNumber == 1)
            {
                Locked.SetActive(false);
                selectButton.SetActive(true);
                ownedImage.SetActive(true);
                BusPriceText.text = "";
                demoCoin.SetActive(false);
            }
        }
    }

    public void setCarTexts()
    {
        if (minbuttonNum == 0)
        {
            carsName.text = "4X4 Jeep";
        }

        if (minbuttonNum == 1)
        {
            carsName.text = "Cargo Truck";
        }
        if (minbuttonNum == 2)
        {
            carsName.text = "Six Wheeler";
        }
        if (minbuttonNum == 3)
        {
            carsName.text = "Raid Truck";
        }
        if (minbuttonNum == 4)
        {
            carsName.text = "4x4 S.U.V";
        }
        if (minbuttonNum == 5)
        {
            carsName.text = "Army Truck";
        }
        if (minbuttonNum == 6)
        {
            carsName.text = "Army 6x6";
        }
    }

    public void playButtonClicked()
    {
		AdMediator.showInterstitial ();
		
		int busStatus = PlayerPrefs.GetInt ("Bus" + (minbuttonNum + 1) + "Status");
		if (busStatus == 1 || minbuttonNum == 0) {
		
				//startGame
				print ("playButtonClicked and bus " + minbuttonNum);
				PlayerPrefs.SetInt ("SelectedBus", minbuttonNum + 1);
				GameObject.Find ("Loading").GetComponent<Image> ().enabled = true;
				Application.LoadLevel ("LevelSelection");
        }
    }

    public void UnlockedButtonClicked()
    {
        print("unlocked Clicked" + busPrices[minbuttonNum+1 - 2]);
        int cash = PlayerPrefs.GetInt("UserCash");
        if (cash >= busPrices[minbuttonNum+1-2])
        {
            BuyDialog.SetActive(true);
            HideLockedButtons();
        }
        else
        {
            NotEnoughCashDialog.SetActive(true);
            HideLockedButtons();
        }
       
    }

    void HideLockedButtons()
    {
        Locked.SetActive(false);
    }

    public void OkButtonNotEnoughCash()
    {
        NotEnoughCashDialog.SetActive(false);
        ShowLockedButtons();
    }

    public void NoButtonClickedBuyDialog()
    {
        BuyDialog.SetActive(false);
        ShowLockedButtons();
    }


    public void YesButtonClickedBuyDialog()
    {
        BuyDialog.SetActive(false);
        PlayerPrefs.SetInt("Bus" + (minbuttonNum+1) + "Status", 1);
        int cash = PlayerPrefs.GetInt("UserCash");
        cash -= busPrices[minbuttonNum+1-2];
        PlayerPrefs.SetInt("UserCash", cash);
        usercash.text = " " + cash;
        BusPriceText.text = "";
        demoCoin.SetActive(false);
        selectButton.SetActive(true);
        ownedImage.SetActive(true);
    }

    void ShowLockedButtons()
    {
        Locked.SetActive(true);
    }

    //MainMenu Buttons
    public void QuitButtonClicked()
    {
        Application.Quit();
    }

    public void LikeButtonClicked()
    {
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.sample.offroad.hill.climb");
    }

    public void MoreAppsButtonClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void app1Clicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.sample.farmingsimhilltractor");
    }

    public void app2Clicked()
    {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.sample.cargo.forklift.simulator");
    }
}
