using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the saved totals into the stats screen text.
/// </summary>
public class StatsManager : MonoBehaviour
{

    public Text TotalHeight;
    public Text TotalJumps;
    public Text TotalDeaths;
    public Text TotalMoney;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes only while justDied is set, which the menu sets every frame.
        if (ScoreManager.justDied)
        {
        TotalHeight.text = "Total Height Reached: " + Mathf.Round(ScoreManager.NewStatScore) + "m"; // Shows total height after death
        TotalDeaths.text = "Total Deaths: " + Mathf.Round(ScoreManager.Deaths);
        TotalJumps.text = "Total Jumps: " + Mathf.Round(ScoreManager.Jumps);
        TotalMoney.text = "Money: " + Mathf.Round(ScoreManager.moneySaved) + "$"; // shows amount of money collected in a match

        }
    }
}
