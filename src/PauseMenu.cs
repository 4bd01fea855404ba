/*
 * Toggles a pause panel with Escape, freezing time and the lava's growing speed together. It also
 * offers buttons to go back to the menu, quit, or restart the run. Escape is ignored while the
 * death screen is up, so it cannot unfreeze a finished run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{

    public static bool GameIsPaused = false;
    public GameObject pauseMenuUI;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) // toggles the pause menu
            {
                if (DeathScreen.DeathScreenActive == false)

                  {  if (GameIsPaused)
                    {
                        Resume();

                    }
                 else
                     {
                        Pause();

                    } // escape key ends
                }
            }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        RisingDanger.CanLava = true;
    }

    void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
        // This keeps RisingDanger's speed from growing while paused, and Resume turns it back on.
        RisingDanger.CanLava = false;
    }

    public void LoadMenu()
    {
        ScoreManager.justDied = true;
        playerController.dead = false;
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");
        
    }
   
   public void QuitGame()
    {
        Application.Quit();
    }
   // lets the player start again
   public void ResetScore ()
    {
        // The new scene loads at the end of the frame, so the lines after this still act on the
        // current objects.
        SceneManager.LoadScene("GameScene");
        pauseMenuUI.SetActive(false);
        playerController.dead = false;
        ScoreReset();
        Resume();
    }

    public void ScoreReset()
    {
        if(playerController.dead == false)
        {
        ScoreManager.scoreCount = 0;
        }
    }

}
