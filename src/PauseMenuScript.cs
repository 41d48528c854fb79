/*
 * Pauses and resumes a level by toggling the dialog and Time.timeScale, and exposes the state
 * through the static isGamePaused flag. Each path that leaves the scene first sets the scale back
 * to 1, because a scale of 0 would persist into the loaded scene.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

    public GameObject PauseDialog;
    public static bool isGamePaused;
    private int busNo;
	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("Controls", 1);
        busNo = PlayerPrefs.GetInt("SelectedBus", 1);
        isGamePaused = false;

    }
	
	// Update is called once per frame
	void Update () {

    }

    public void ShowPauseDailog()
    {
        PauseDialog.SetActive(true);
        Time.timeScale = 0;
    }

    public void HidePauseDialog()
    {
        PauseDialog.SetActive(false);
        Time.timeScale = 1;
    }

    public void PauseButtonClicked()
    {
        isGamePaused = true;
        ShowPauseDailog();
        Time.timeScale = 0;
        print(Time.timeScale);
    }

    public void ResumeButtonClicked()
    {
        isGamePaused = false;
        HidePauseDialog();
    }

    

    public void RestartButtonClicked()
    {
        isGamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        isGamePaused = false;
        Time.timeScale = 1;
        Application.LoadLevel("BusSelection");

    }

    public void MissionButtonClicked()
    {
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");

    }

    public void corssButtonClicked()
    {
        // Only hides this object, and leaves the time scale and isGamePaused unchanged.
        gameObject.SetActive(false);
    }


    
}
