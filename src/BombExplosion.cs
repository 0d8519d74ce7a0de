/*
 * Explode plays the player's animation, spawns a bomb offset from this object and starts a
 * coroutine that waits out countdownTime. While armed, Update counts countdownTime down into the
 * countdown text and shows the planted object only near the bomb. When the wait ends, the
 * coroutine spawns the blast and uses the distance Update last measured to choose damage and level
 * over, or level success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BombExplosion : MonoBehaviour
{
    public static bool isExploded = false;
    public GameObject bomb;
    public GameObject explosionParticle;
    float dist;
    public float bombdist;
    public Vector3 pos;
    public Text countdown;
    public float countdownTime; 
    public GameObject joystick;
    public GameObject player;
    bool bombOnce;
    public GameObject planted;
    public static bool bombExploded;

    public void Explode()
    {
        isExploded = true;
        player.GetComponent<Animator>().Play("Take 001");
        if (isExploded)
        {
            // The offset is applied on both x and z, so with bombdist 2 at the origin the bomb
            // lands at (2, 0, 2).
            pos = new Vector3(transform.position.x + bombdist, transform.position.y,
            transform.position.z + bombdist);
            Instantiate(bomb, pos, bomb.transform.rotation);
            StartCoroutine(Explosion());
        }
    }
    void Update()
    {
        if(isExploded)
        {
            dist = Vector3.Distance(pos, transform.position);
            if (dist >= 20)
            {
                planted.SetActive(false);
            }
            else if(dist < 20 && !bombExploded)
            {
                planted.SetActive(true);
            }
            countdownTime -= Time.deltaTime;
            GetTimeString(countdownTime);
        }
    }

    IEnumerator Explosion()
    {
        // The wait length is read once, when the coroutine starts, so Update's decrement only
        // drives the display.
        yield return new WaitForSeconds(countdownTime);
        Instantiate(explosionParticle, pos, Quaternion.identity);

        if (GlobalGameHandler.LevelNo == 1)
        {
            GameObject.Find("helicopter purchased").transform.GetChild(0).gameObject.SetActive(true);
            GameObject.Find("helicopter purchased").transform.GetChild(1).gameObject.SetActive(true);
            GameObject.Find("helicopter purchased").transform.GetChild(2).gameObject.SetActive(true);
        }

        planted.SetActive(false);
        bombExploded =true;
        countdown.gameObject.SetActive(false);
        Debug.Log("Exploded");
        // dist is only refreshed by Update while isExploded is true, so this is the player's
        // distance on the last frame before the blast.
        if (dist<=20)
        {
            isExploded=false;
            GlobalGameHandler.damage_player -=100;
            joystick.SetActive(false);
            yield return new WaitForSeconds(2f);
            GlobalGameHandler.LevelOverFlag=true;
            Crouch.crouching = false;
            Debug.Log("died");
        }
        else
        {
            isExploded = false;
            yield return new WaitForSeconds(4f);
            GlobalGameHandler.LevelSuccessFlag = true;
            Crouch.crouching = false;
        }
    }

    string GetTimeString(float sec)
    {
        // For 75.6 seconds, minute is 1 and sec becomes 15.6, giving "15"; minutes are not shown,
        // and 9.4 gives "09".
        int minute = (int)sec / 60;
        sec -= minute * 60;

        string secS = ((int)sec).ToString();
        if (sec < 10) secS = "0" + ((int)sec).ToString();

        countdown.text = secS;
        return secS;
    }
}
