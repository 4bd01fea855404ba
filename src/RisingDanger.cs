using UnityEngine;

/// <summary>
/// Lava that rises faster over time and never sits lower than the player's height plus the offset.
/// </summary>
public class RisingDanger : MonoBehaviour
{
    public Transform m_Target;
    public float m_YOffset;
    public float m_DampTime = 10f;
    /// <summary>
    /// Static, so other scripts can read it and stop it; each run's lava starts again at 0.01 and
    /// speeding up, even after leaving from the pause menu.
    /// </summary>
    public static float lavaAcc = 0.01f;
    public static bool CanLava =  true;

    // Start is called before the first frame update
    void Start()
    {
        lavaAcc = 0.01f;
        CanLava = true;
        if (m_Target == null)
        {
            m_Target = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Speeds up by 0.0025 per frame until 20, then by 0.001 up to 25, so the rate depends on
        // frame rate.
        if (CanLava == true && lavaAcc < 20)
        {
          
                lavaAcc = lavaAcc + 0.0025f;
        }
        if (CanLava == true && lavaAcc > 20 && lavaAcc < 25)
        {
          
                lavaAcc = lavaAcc + 0.001f;
        }

 
        

        if (m_Target)
        {
            float target_y = m_Target.position.y + m_YOffset;

            if (transform.position.y < target_y)
            {
                // Snaps up to the player when it falls behind; x is always reset to 0.
                transform.position = new Vector3(0, target_y, transform.position.z);
            }

        }

         transform.Translate(Vector3.up * Time.deltaTime * lavaAcc);
    }   
}
