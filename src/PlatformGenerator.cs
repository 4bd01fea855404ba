/*
 * Places platforms upward. Whenever this generator's transform is below generationPoint, it steps
 * up by one platform height plus a random gap and picks a new x. It then activates a pooled
 * platform at that spot. Repeating this each frame keeps adding platforms until the generator is
 * above generationPoint again.
 */
using UnityEngine;
using System;



public class PlatformGenerator : MonoBehaviour
{
    public GameObject thePlatform;
    public Transform generationPoint;
    private float distanceBetween;
    private float platformHeight;  // gets the height of the object

    public float distanceBetweenHeightMin;
    public float distanceBetweenHeightMax;



    public ObjectPooler theObjectPool;

    public Transform maxWidthPoint;
    public float maxWidthChange;

   float newX;
   float RotationChange;

   public bool RotationTrue;

    // Start is called before the first frame update
    void Start()
    {
        // The height is read once from the prefab's collider so that each step clears one
        // platform's height.
        platformHeight = thePlatform.GetComponent<BoxCollider2D>().size.y;  // gets the size of the gameobject
    }

    // Update is called once per frame
    void Update()
    {

        if(transform.position.y < generationPoint.position.y)
        {

        //platform Rotation
        int[] angles = new int[] {
  0, 45, -45, 90,
};

        int randomIndex = UnityEngine.Random.Range(0, angles.Length);
        int angle = angles[randomIndex];

        int[] xPositions = new int[] {
  -20, 5, 30,
};

        int xIndex = UnityEngine.Random.Range(0, xPositions.Length);
        int fixedX = xPositions[xIndex];

        distanceBetween = UnityEngine.Random.Range(distanceBetweenHeightMin, distanceBetweenHeightMax);

        // The shift is a random amount up to maxWidthChange either way from the current x. For
        // example, x 2 with maxWidthChange 3 gives anything from -1 to 5.
        newX = transform.position.x + UnityEngine.Random.Range(maxWidthChange, -maxWidthChange);
        // Kept within maxWidthPoint's distance either side of the middle.
        newX = Mathf.Clamp(newX, -maxWidthPoint.position.x, maxWidthPoint.position.x);

               

    transform.position = new Vector3(newX,transform.position.y + platformHeight + distanceBetween, 0);
    

        if (RotationTrue == true)
            {
            
         // In rotation mode, x becomes one of three fixed columns and the step up is added again
         // on top of the one just made. With height 1 and gap 2, y 10 becomes 13 and then 16.
         transform.position = new Vector3(fixedX,transform.position.y + platformHeight + distanceBetween, 0);
         transform.eulerAngles = new Vector3(0,0,angle);
            }

        GameObject newPlatform = theObjectPool.GetPooledObject();
        // The platform copies the generator's rotation, so without rotation mode it takes the
        // generator's own unchanged angle.
        newPlatform.transform.position = transform.position;
        newPlatform.transform.rotation = transform.rotation;
        newPlatform.SetActive(true);
        }

    }   
}
