using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour
{
    public GameObject PauseDialog;
    public GameObject[] GameButtons;
    public static bool isGameStarted;
    public static bool isGameComplete;
    public Text TimeText;
    public Text bestTime;
    public float LevelTime;

    private float currentTime;
    private  bool isplayingThisLevelFirstTime;


    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;

    GameObject CheckPoints;
    bool isFinalPointActivated;
    public static int checkPointCount;

    private GameObject LevelsParent;

    void Awake()
    {
        checkPointCount=0;
        PlayerPrefs.SetInt("CheckPointCount",checkPointCount);
        Instantiate(Resources.Load("GameTerrain", typeof(GameObject)));
		CheckPoints = GameObject.Find("LightParent");
        isFinalPointActivated = false;
        DisableAllCheckPoints();
        CheckPoints.transform.GetChild(checkPointCount).gameObject.SetActive(true);
    }


    void EnableSelectedLevel()
    {

        int ChildCount = LevelsParent.transform.childCount;
        for (int i = 0; i < ChildCount; i++)
        {
            LevelsParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        LevelsParent.transform.GetChild(CurrentLevel - 1).gameObject.SetActive(true);
    }


    public void EnableNextCheckPoint()
    {
        CheckPoints.transform.GetChild(checkPointCount + 1).gameObject.SetActive(true);
        checkPointCount++;
    }

    void DisableAllCheckPoints()
    {
        int ChildCount = CheckPoints.transform.childCount;
        for (int i = 0; i < ChildCount; i++)
        {
            CheckPoints.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {

        isplayingThisLevelFirstTime = true;
		isGameStarted = false;
        isGameComplete = false;
        HideGameButtons();
        currentTime = LevelTime;
#if UNITY_ANDROID
		GoogleAnalyticsV4.instance.LogScreen (Application.loadedLevelName); 
#endif
    }

    public void HideGameButtons()
    {
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(false);
        }
    }

    public void ShowGameButtons()
    {
        isGameStarted = true;
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(true);
        }
    }

    void ActivateFinalPoint()
    {
        isFinalPointActivated = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFinalPointActivated)
        {
            if (CheckPoints.transform.childCount == 0)
            {
                ActivateFinalPoint();
            }
        }

        if (isGameStarted)
        {
            currentTime += Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
        }
    }

    public void ShowGameOver()
    {
		AdMediator.showInterstitial();

        GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
        isGameComplete = true;
        HideGameButtons();
        GameFailDialog.SetActive(true);
		#if UNITY_ANDROID
		GoogleAnalyticsV4.instance.LogScreen ("GameFail = " + PlayerPrefs.GetInt("totalLevels")); 
#endif
        AddCash(0);
    }


    public void ShowGameComplete()
    {
        PlayerPrefs.SetInt("ACU", 1);
		AdMediator.showInterstitial ();

        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        int currentLvl = PlayerPrefs.GetInt("CurrentLevel", 1);
        if (currentLvl == totalLevels)
        {
            totalLevels++;
            PlayerPrefs.SetInt("totalLevels", totalLevels);
        }
        isGameComplete = true;
        HideGameButtons();
        GameCompleteDialog.SetActive(true);
		#if UNITY_ANDROID
		GoogleAnalyticsV4.instance.LogScreen ("GameComplete = " + PlayerPrefs.GetInt("totalLevels")); 
#endif
        AddCash(1000);
        
    }

    void AddCash(int cashWin)
    {
        int cash = PlayerPrefs.GetInt("UserCash");
        cash += cashWin;
        PlayerPrefs.SetInt("UserCash", cash);
    }

    string ToMinuteSeconds(float time)
    {
        int wholeSeconds = (int)time;
        int minutes = wholeSeconds / 60;
        int seconds = wholeSeconds % 60;
        int fracSecond = (int)(time * 1000);
        fracSecond = (fracSecond % 1000);
        TimeText.text = string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, fracSecond);
        return TimeText.text;
    }


    public void PauseButtonClicked()
    {
		AdMediator.showInterstitial ();
        ShowPauseDailog();
        Time.timeScale = 0;
        print(Time.timeScale);
    }

    public void ShowPauseDailog()
    {
        PauseDialog.SetActive(true);
        Time.timeScale = 0;
    }


  
}
