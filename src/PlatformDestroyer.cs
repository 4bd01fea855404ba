using UnityEngine;

/// <summary>
/// Deactivates this platform, returning it to the pool, once it falls below the destroy point.
/// </summary>
public class PlatformDestroyer : MonoBehaviour
{

    public GameObject PlatformDestroyPoint;

    // Start is called before the first frame update
    void Start()
    {
        PlatformDestroyPoint = GameObject.Find("PlatformDestroyPoint");
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < PlatformDestroyPoint.transform.position.y)
        {
            transform.gameObject.SetActive(false);
        }
    }
}
