/*
 * Drives a drag-to-launch player. While the left button is held and a jump is ready, time slows to
 * a fifth and the aim arrow and circle are placed from the mouse point. On release, an impulse
 * sends the player away from the mouse. Landing re-arms the jump, and touching danger kills the
 * player and adds the run's score to ScoreManager's totals. A power-up makes danger walls landable
 * for five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class playerController : MonoBehaviour
{
    // Mouse Position
    GameObject mousePointA;
    GameObject mousePointB;
    GameObject arrow;
    GameObject circle;

    GameObject danger;
    GameObject powerWall;
    GameObject dangerWall;

    float currentdistance;
    float safeSpace;
    public float maxdistance = 3f;

    float shootpower;
    public bool JumpReady;
    /// <summary>
    /// This is static so that DeathScreen, PauseMenu and ScoreManager can read it. It stays true
    /// across scene loads until one of them clears it.
    /// </summary>
    public static bool dead;


    /// <summary>
    /// While true, DangerWall-tagged objects kill the player. While false, they act like platforms,
    /// and MaterialSwapper shows the other material.
    /// </summary>
    public bool DangerWall = true;

    void Awake()
    {
		mousePointA = GameObject.FindGameObjectWithTag ("PointA");
		mousePointB = GameObject.FindGameObjectWithTag ("PointB");
	    arrow = GameObject.FindGameObjectWithTag ("Arrow");
		circle = GameObject.FindGameObjectWithTag ("Circle");
        danger = GameObject.FindGameObjectWithTag ("Danger");
        powerWall = GameObject.FindGameObjectWithTag("PowerUpWall");
        JumpReady = true;

    }


    Vector3 shootDirection;


    void Update()
    {

        if (JumpReady)
        {

            if (Input.GetMouseButton(0) && !PauseMenu.GameIsPaused)
            {
                currentdistance = Vector3.Distance(mousePointA.transform.position, transform.position);
                // safeSpace caps the pull at maxdistance. With maxdistance 3, a mouse 5 units away
                // gives 3, so shootpower is 12.
                if (currentdistance <= maxdistance)
                {
                    safeSpace = currentdistance;
                }
                else { safeSpace = maxdistance; }

                doArrowAndCircleStuff();
                Time.timeScale = 0.2f;
                // Scaling the physics step with the time scale keeps slowed motion smooth, giving
                // 0.004 seconds at a scale of 0.2.
                Time.fixedDeltaTime = .02f * Time.timeScale;

                shootpower = Mathf.Abs(safeSpace) * 4;

                Vector3 difference = mousePointA.transform.position - transform.position;
                float length = difference.magnitude;
                // mousePointB is put on the opposite side of the player at the mouse's full,
                // uncapped distance.
                mousePointB.transform.position = transform.position + difference / length * currentdistance * -1;
                mousePointB.transform.position = new Vector3(mousePointB.transform.position.x, mousePointB.transform.position.y, -0.5f);
                shootDirection = Vector3.Normalize(mousePointA.transform.position - transform.position);


            }

            if (Input.GetMouseButtonUp(0) && !PauseMenu.GameIsPaused)
            {
                Time.timeScale = 1f;
                JumpReady = false;
                SoundManager.PlaySound("Jump");
                ScoreManager.Jumps = ScoreManager.Jumps + 1;
                arrow.GetComponent<Renderer>().enabled = false;
                circle.GetComponent<Renderer>().enabled = false;

                // The force points away from the mouse, so pulling down launches the player
                // upward.
                Vector3 force = shootDirection * shootpower * -1;
                // Zeroing the velocity first makes each launch independent of the current fall
                // speed.
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

                GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Impulse);
            }
        }
    }


    


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Platform" || collision.gameObject.tag == "StartPos")
        {
            SoundManager.PlaySound("playerHit");
            JumpReady = true;

        } // Player is on top of platform

        // During a power-up, a danger wall counts as ground and re-arms the jump.
        if (collision.gameObject.tag == "DangerWall" && DangerWall == false)
        {
            SoundManager.PlaySound("playerHit");
            JumpReady = true;
   
        } // Player is on top of platform

        if (collision.gameObject.tag == "Danger")
        {
            SoundManager.PlaySound("death");
            Destroy(gameObject);
            dead = true;
            ScoreManager.justDied = true;
            ScoreManager.Deaths = ScoreManager.Deaths + 1;
            // A third of the run's score becomes money, so a score of 90 adds 30.
            ScoreManager.Money = ScoreManager.Money + ScoreManager.scoreCount/3;
            ScoreManager.StatsScore = ScoreManager.StatsScore + ScoreManager.scoreCount;
        }
        if (collision.gameObject.tag == "DangerWall" && DangerWall == true)
        {
            SoundManager.PlaySound("death");
            Destroy(gameObject);
            dead = true;
            ScoreManager.justDied = true;
            ScoreManager.Deaths = ScoreManager.Deaths + 1;
            ScoreManager.Money = ScoreManager.Money + ScoreManager.scoreCount/3;
            ScoreManager.StatsScore = ScoreManager.StatsScore + ScoreManager.scoreCount;
        }
    }


    void OnTriggerEnter2D(Collider2D target)
    {
        if(target.gameObject.tag == "PowerUpWall")
        {
            DangerWall = false;
            Destroy(target.gameObject);
            MaterialSwapper.WallPower = true;

            // A new pick-up starts the five seconds again.
            StopAllCoroutines();
            StartCoroutine(WaitCoroutine());
        }

    }

    IEnumerator WaitCoroutine()
    { 
        yield return new WaitForSeconds(5f);
        // After five seconds, walls are deadly again and MaterialSwapper switches back to its
        // normal material.
        DangerWall = true;
        MaterialSwapper.WallPower = false;

    }



    void doArrowAndCircleStuff()
    {
        arrow.GetComponent<Renderer>().enabled = true;
        circle.GetComponent<Renderer>().enabled = true;

        if (currentdistance <= maxdistance)
        {
            // Inside the limit, the arrow sits at the mouse point mirrored through the player. For
            // example, a player at (0,0) and a mouse at (1,-2) put it at (-1,2).
            arrow.transform.position = new Vector3(2 * transform.position.x - mousePointA.transform.position.x, 2 * transform.position.y - mousePointA.transform.position.y, -1.5f);

        }
        else
        {
            Vector3 difference = mousePointA.transform.position - transform.position;
            float length = difference.magnitude;
            // Beyond the limit, the arrow sits maxdistance from the player on the side away from
            // the mouse.
            arrow.transform.position = transform.position + difference / length * maxdistance * -1;
            arrow.transform.position = new Vector3(arrow.transform.position.x, arrow.transform.position.y, -1.5f);


        }
        circle.transform.position = transform.position + new Vector3(0, 0, 100.05f);


        Vector3 toMouse = mousePointA.transform.position - transform.position;

        float angleZ;
        // Vector3.Angle is unsigned, so the up test picks the sign. A mouse on the player's up
        // side gives a positive z angle, and one below gives a negative angle.
        if (Vector3.Angle(toMouse, transform.up) < 90)
        {
            angleZ = Vector3.Angle(toMouse, transform.right);
        }
        else
        {
            angleZ = Vector3.Angle(toMouse, transform.right) * -1;

        }
        arrow.transform.eulerAngles = new Vector3(0, 0, angleZ);

        // Size grows logarithmically with the pull: safeSpace 2 gives log2(2)*2 = 2, while 3 gives
        // about 2.64.
        float scaleX = Mathf.Log(1f + safeSpace / 2, 2) * 2f;
        float scaleY = Mathf.Log(1f + safeSpace / 2, 2) * 2f;
        arrow.transform.localScale = new Vector3(0.01f + scaleX, 0.01f + scaleY, .001f);
        circle.transform.localScale = new Vector3(0.01f + scaleX, 0.01f + scaleY, .001f);


    }
}
