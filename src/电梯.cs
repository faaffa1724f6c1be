/*
 * Elevator that, when called, eases its body toward a target transform, waits three seconds, then
 * runs a DOTween move involving its recorded home position.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class 电梯 : MonoBehaviour
{
    [Header("电梯本体")]
    public Transform dt;
    Tweener _tweener;

    public Transform target;
    Vector3 p;
    public void CallElevator(Transform pos)
    {
        target=pos;
        StartCoroutine(kaidong());
    }

    private void Start()
    {
        // Home position captured at start; the return tween uses it.
        p=dt.position;
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
    }

    IEnumerator kaidong()
    {
        for (int i=0; i<1000; i++)
        {
            // Each frame covers 0.1×deltaTime of the remaining distance. The loop ends within 0.1
            // units or after 1000 frames.
            dt.position=Vector3.Lerp(dt.position,target.position,0.1f*Time.deltaTime);
            if (Vector3.Distance(dt.position,target.position)<0.1f)
            {
                break;
            }
            yield return 0;
        }
        yield return new WaitForSeconds(3f);
        // Duration is a quarter of the home-to-target distance, e.g. 8 units gives 2 seconds.
        dt.DOMove(p,Vector3.Distance(p,target.position)*0.25f).From();
    }
}
