using UnityEngine;

/// <summary>
/// Looks up the scene's ScoreManager once at start.
/// </summary>
public class GameManager : MonoBehaviour
{
    private ScoreManager theScoreManager;

    // Start is called before the first frame update
    void Start()
    {
        theScoreManager = FindObjectOfType<ScoreManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
