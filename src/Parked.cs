/*
 * Once the player enters this trigger, it waits one second, then marks the level as won and stops
 * crouching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;    
public class Parked : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player" || other.name == "Main Player")
        {
            // Each entry starts its own coroutine, so repeated entries set the same flags again.
            StartCoroutine(ParkWait());
        }
    }

    IEnumerator ParkWait()
    {
        yield return new WaitForSeconds(1);
        GlobalGameHandler.LevelSuccessFlag=true;
        Crouch.crouching=false;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
