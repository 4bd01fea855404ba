/*
 * Makes the camera follow the player's height with easing, holding x at 0.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{
	public Transform m_Target;
	public float m_XOffset;
	public float m_YOffset;
	public float m_DampTime = 10f;


	// Use this for initialization
	void Start()
	{
		if (m_Target == null)
		{
			m_Target = GameObject.FindGameObjectWithTag("Player").transform;
            
		}
	}


	// Update is called once per frame
	void Update()
	{
		if (m_Target)
		{
			float target_y = m_Target.position.y + m_YOffset;
			// Each frame closes part of the gap. With damp 10 at 0.016 seconds per frame, it moves
			// 16% of the remaining distance.
			target_y = Mathf.Lerp(transform.position.y, target_y, m_DampTime * Time.deltaTime);
			transform.position = new Vector3(0, target_y, transform.position.z);
		}
	}   
}
