/*
 * Runs the main menu screen. On start it restores normal time, hides both dialogs and uses a saved
 * launch counter to decide whether to show the rate prompt. Each handler shows either the menu
 * buttons or one dialog and hides the other, saves a flag where needed, and then loads a scene,
 * opens a store page or quits. The Escape key opens the exit dialog.
 */
using UnityEngine;

public class MainMenuScriptNew : MonoBehaviour {

    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;

    // Use this for initialization
    void Awake()
    {
    }
	void Start () {
        Time.timeScale = 1;
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        int showRateDialog = PlayerPrefs.GetInt("ShowRateDialog",1);
        int alreadyRated = PlayerPrefs.GetInt("AlreadyRated",0);
        // The counter defaults to 1 and is saved one higher on every start, so the prompt appears
        // on the third, sixth and later starts. For example, a stored 3 gives 3 % 3 == 0, so the
        // prompt shows and 4 is saved.
        if ( alreadyRated==0 && showRateDialog % 3 == 0)
        {
            ShowRateDialog();
        }
        showRateDialog++;
        PlayerPrefs.SetInt("ShowRateDialog", showRateDialog);
	}

    public void FreeModeButtonClicked()
    {
        PlayerPrefs.SetInt("ModeSelection", 0);//0 means free
        Application.LoadLevel("Evnironment Selection");
    }

    public void PlayButtonClicked()
    {
		AdMediator.showInterstitial ();
		Application.LoadLevel("LevelSelection");
    }
	// Update is called once per frame
	void Update () {

        //Back button 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
    }

    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        MainMenuButtons.SetActive(false);
    }

    public void LikeButtonClicked()
    {
        // Once this is set to 1, the prompt check in Start never passes again.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.sample.offroad.hill.climb.4x4");
    }

    public void LaterButtonClicked()
    {
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);

    }

    public void ShowExitDialog()
    {
        MainMenuButtons.SetActive(false);
        ExitDialog.SetActive(true);
    }

    public void YesButtonClicked()
    {
        Application.Quit();
    }

    public void NoButtonClicked()
    {
        MainMenuButtons.SetActive(true);
        ExitDialog.SetActive(false);
    }

    //MainMenu Buttons
    public void QuitButtonClicked()
    {
        ShowExitDialog();
    }

    public void MoreAppsButtonClicked()
    {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
}
