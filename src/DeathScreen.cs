using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the death screen while the player is dead and hides it otherwise, checked every frame.
/// </summary>
public class DeathScreen : MonoBehaviour
{
    public static bool DeathScreenActive = false;
    public GameObject DeathScreenUI;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (playerController.dead == true)
        {
            DeathPause();
        }
        else
        {
            DeathResume();
        }
    }

    public void DeathResume()
    {
        DeathScreenUI.SetActive(false);
        DeathScreenActive = false;
    }

    void DeathPause()
    {
        DeathScreenUI.SetActive(true);
        // Freezes the game while the death screen is up; PlayAgain sets the time scale back.
        Time.timeScale = 0f;
        DeathScreenActive = true;
    }

    public void Highscore()
    {
    }

    public void PlayAgain()
    {
        playerController.dead = false;
        Time.timeScale = 1f;
        SceneManager.LoadScene("GameScene");

    }

    public void HeightProgress()
    {
    }

    public void LevelProgress()
    {
    }

}
