using TexDrawLib;
using UnityEngine;
using System;
/// <summary>
/// Rewrites the clock title about once a second. Resetting timer to 0 drops any overshoot.
/// </summary>
public class Game_title : MonoBehaviour
{
    private float timer;
    private float waitingTime;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
        waitingTime = 1;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > waitingTime)
        {
            timer = 0;
            GetComponent<TEXDraw>().text = DateTime.Now.ToString("HH:mm:ss") + "\n \nMath  Wizard";

        }
    }
}
