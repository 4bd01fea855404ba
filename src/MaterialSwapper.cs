using UnityEngine;

/// <summary>
/// Switches the renderer to the second material while the wall power-up is active.
/// </summary>
public class MaterialSwapper : MonoBehaviour
{
    public static bool WallPower = false;
    public Renderer Object;
    public Material Danger;
    public Material Danger1;
    // Start is called before the first frame update
    void Start()
    {
  
    }

    // Update is called once per frame
    void Update()
    {
        if (WallPower == true)
        {
            Object.material = Danger1;
        }
        else
        {
            Object.material = Danger;
        }
    }
}
