/*
 * Delays a cell's entrance by holding the Animator off until time seconds pass, then enabling it
 * together with the EasyTween animation. Cells given different time values therefore appear one
 * after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyCell : MonoBehaviour
{
    EasyTween et;
    public float time;
    Animator anim;
    // Use this for initialization
    void Start()
    {
        et = GetComponent<EasyTween>();
        anim = GetComponent<Animator>();
        anim.enabled = false;
        StartCoroutine(cellStart());
    }
    IEnumerator cellStart()
    {
        yield return new WaitForSeconds(time);
        anim.enabled = true;
        et.OpenCloseObjectAnimation();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
