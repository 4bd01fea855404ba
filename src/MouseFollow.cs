using UnityEngine;

public class MouseFollow : MonoBehaviour
{
    /// <summary>
    /// Fixed depth the follower is kept at, whatever the mouse position.
    /// </summary>
    float offset = -0.8f;
    #region Private Variables
    Vector3 tempPos;

    #endregion
    // Start is called before the first frame update
    void Start()
    {
        
        //Setup SpawnLocation .Z
        transform.position = new Vector3(transform.position.x,  transform.position.y, offset);
    }

    // Update is called once per frame
    void Update()
    {
       //get mouse position relative to the world
        tempPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        // move spawnpoint to mouseposition, keep spawnpos .z
        transform.position = new Vector3(tempPos.x, tempPos.y, offset);

      
    }
}
