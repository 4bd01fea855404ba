using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the score and lifetime totals as statics so they persist across scene loads and get saved
/// to preferences.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    GameObject StartPos;
    GameObject PlayerPos;
    public Text scoreText;
    public Text hiScoreText;
    public Text XpText;
    public Text GoldText;
    public Text LavaSpeed;
    public static float scoreCount;
    public static float hiScoreCount;
    float yDistance;

    public static float StatsScore;

    public static bool justDied;
    public static float NewStatScore; // total amount height progress
    public static int Jumps; // total amount of jump count

    public static int Deaths; // total amount of Deaths

    public float pointsPerSecond;// used for score increasing 
    public bool scoreIncreasing;

   public static float Money;
   public float Xp;

    public static float moneySaved;

    // Start is called before the first frame update
    void Start()
    {
        StartPos = GameObject.FindGameObjectWithTag("StartPos"); // finds platform under player to do score
        PlayerPos = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (scoreIncreasing == true && playerController.dead == false)
        {
           if (PlayerPos != null)
            {
                // Score is height above the start platform times pointsPerSecond, so 10 units at 2
                // points gives 20.
                yDistance = PlayerPos.transform.position.y - StartPos.transform.position.y;
                scoreCount = pointsPerSecond * yDistance;
                

            }
        }
        // A new high score is saved as soon as it is reached, not only at death.
        if (scoreCount > hiScoreCount)
        {
            hiScoreCount = scoreCount;
            PlayerPrefs.SetFloat("HighScore", hiScoreCount);
            PlayerPrefs.Save();
        }


        scoreText.text = "Score: " + Mathf.Round(scoreCount) + "m";
        hiScoreText.text = "High Score: " + Mathf.Round(hiScoreCount) + "m";
        LavaSpeed.text = "Lava Speed: " + RisingDanger.lavaAcc;



        if (playerController.dead == true)
        {
            Stats();
            // Stops the lava from speeding up once the player is dead.
            RisingDanger.lavaAcc = 0;
        }

        // Written every frame so jump and death counts are stored without waiting for death.
        PlayerPrefs.SetInt("TotalJumps", Jumps);
        PlayerPrefs.SetInt ("TotalDeaths", Deaths);
        PlayerPrefs.Save ();
    }

    public void Stats() // after player DIES, stats get saved
    {
        NewStatScore = StatsScore;
        PlayerPrefs.SetFloat("TotalHeight", NewStatScore);
        GoldText.text = "Money: " + Mathf.Round(Money) + "$"; // shows amount of money collected in a match
        // Saves the running money total, not just this run's earnings.
        moneySaved = Money;  // saves Money
        PlayerPrefs.SetFloat ("MoneySaved", moneySaved);
        PlayerPrefs.Save();
        

    }
}
