/*
 * Plays the player's sounds by name through one shared AudioSource. Start loads the three clips
 * from Resources and stores the source in statics, which the static PlaySound then uses.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static AudioClip playerJumpSound, playerHitSound, playerDeathSound;
    static AudioSource audioSrc;


    // Start is called before the first frame update
    void Start()
    {
        playerJumpSound = Resources.Load<AudioClip>("Jump");
        playerHitSound = Resources.Load<AudioClip>("playerHit");
        playerDeathSound = Resources.Load<AudioClip>("death");

        audioSrc = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static void PlaySound (string clip)
    {
        // These are the same names the clips were loaded under, and any other name plays nothing.
        switch (clip)
        {
            case "playerHit":
            audioSrc.PlayOneShot(playerHitSound);
            break;
            case "Jump":
            audioSrc.PlayOneShot(playerJumpSound);
            break;
            case "death":
            audioSrc.PlayOneShot(playerDeathSound);
            break;
        }
    }
}
