/*
 * Runs the main menu. On load it copies the saved high score, totals and money from PlayerPrefs
 * into ScoreManager's static fields. Its buttons swap between the menu, stats and shop panels,
 * start a run, or wipe all saved data. Because the totals live in statics, they carry across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    public GameObject menuUI;
    public GameObject statsUI;
    public GameObject shopUI;
    // Start is called before the first frame update
    void Start()
    {
        menuUI.SetActive(true);

            
        // A missing key leaves the static as it is, so on a first launch it keeps its default of
        // zero.
        if(PlayerPrefs.HasKey("HighScore"))
        {
            ScoreManager.hiScoreCount = PlayerPrefs.GetFloat("HighScore");
        }

        if (PlayerPrefs.HasKey("TotalHeight"))
        {
            ScoreManager.NewStatScore = PlayerPrefs.GetFloat("TotalHeight");
            // StatsScore is the running total that each death adds to, so it has to start from the
            // saved total and not from zero.
            ScoreManager.StatsScore = ScoreManager.NewStatScore;
        }


        if (PlayerPrefs.HasKey("TotalJumps"))
        {
            ScoreManager.Jumps = PlayerPrefs.GetInt("TotalJumps");
        }


        if (PlayerPrefs.HasKey("TotalDeaths"))
        {
            ScoreManager.Deaths = PlayerPrefs.GetInt("TotalDeaths");
        }

        if (PlayerPrefs.HasKey("MoneySaved"))
        {
            ScoreManager.Money = PlayerPrefs.GetFloat("MoneySaved");
            ScoreManager.moneySaved = ScoreManager.Money;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This stays true on every menu frame because StatsManager only refreshes its total texts
        // while it is set.
        ScoreManager.justDied = true;
    }

    public void StartGame()
    {
        menuUI.SetActive(false);
        PauseMenu.GameIsPaused = false;
        SceneManager.LoadScene("GameScene");
        ScoreManager.justDied = false;
    }

    public void Statistics()
    {
        menuUI.SetActive(false);
        statsUI.SetActive(true);
    }

    public void Shop()
    {
        menuUI.SetActive(false);
        shopUI.SetActive(true);
    }

    public void ResetStats()
    {
        // Wiping PlayerPrefs alone would leave the statics holding the old totals. Each one is
        // zeroed first, and reloading the menu reruns Start with no keys.
        PlayerPrefs.DeleteAll();
        ScoreManager.Deaths = 0;
        ScoreManager.Jumps = 0;
        ScoreManager.NewStatScore = 0;
        ScoreManager.StatsScore = 0;
        ScoreManager.moneySaved = 0;
        ScoreManager.Money = 0;
        ScoreManager.hiScoreCount = 0;
        SceneManager.LoadScene("Menu");
    }




}
