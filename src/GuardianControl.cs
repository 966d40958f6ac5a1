/*
 * Loops an attack animation on the Animator while the object is enabled. The first run is 1 s
 * after enabling, then every 4 s. A coroutine sets Attack for 1.5 s and then restores Idle.
 * Disabling cancels both the repeat and the running coroutine.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class GuardianControl : MonoBehaviour {

    Animator anim;

    // Use this for initialization
    void Start ()
    {
	    
	}

    void OnEnable()
    {
        anim = GetComponent<Animator>();
        InvokeRepeating("AttackMotionRepeat", 1f, 4f);
    }

    void OnDisable()
    {
        CancelInvoke();
        // Stopping by name works only because AttackMotionRepeat starts the coroutine by its
        // string name.
        StopCoroutine("AttackCondition");
    }

    void AttackMotionRepeat()
    {
        StartCoroutine("AttackCondition");
    }

    IEnumerator AttackCondition()
    {
        anim.SetBool("Idle", false);
        anim.SetBool("Attack", true);

        yield return new WaitForSeconds(1.5f);
        
        anim.SetBool("Attack", false);
        anim.SetBool("Idle", true);
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
