using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

    public GameObject[] locks;

	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        int totalLevels= PlayerPrefs.GetInt("totalLevels", 1);
        for (int i = 0; i < 10; i++)
        {
            locks[i].SetActive(true);
        }
        for(int i = 0; i < totalLevels; i++)
        {
            locks[i].SetActive(false);
        }

        if (PlayerPrefs.GetInt("ACU") == 0)
        {
            //load scene directly

            GameObject.Find("Loading").GetComponent<Image>().enabled = true;
            PlayerPrefs.SetInt("CurrentLevel", totalLevels);
            Application.LoadLevel("Level" + totalLevels);
        }
        else
        {
#if UNITY_ANDROID
			GoogleAnalyticsV4.instance.LogScreen (Application.loadedLevelName); 
#endif
        }
    }

    public void LevelButtonClicked(int level)
    {
		
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("CurrentLevel", (level + 1));
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        Application.LoadLevel("Level" + (level + 1));
    }

    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.LoadLevel("BusSelection");
    }

}
