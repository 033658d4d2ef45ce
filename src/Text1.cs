/*
 * Every two seconds of frame time, writes a random quadratic polynomial as TeX into the attached
 * TEXDraw, with the current time below it. The three helpers format each coefficient so that a
 * coefficient of 1 drops its digit and zero terms vanish.
 */
using TexDrawLib;
using UnityEngine;
using System;
public class Text1 : MonoBehaviour
{
    private float timer;
    private int waitingTime;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
        waitingTime = 2;
    }
    private string IntegerCoefficientOfHighestOrderTerm(int x)
    {
        return x switch
        {
            1 => "",
            -1 => "-",
            0 => "",
            _ => x.ToString(),
        };
    }
    private string IntegerCoefficientsOtherThanTheHighestOrder(int x)
    {
        return x switch
        {
            1 => "+",
            -1 => "-",
            0 => "",
            _ => x > 0 ? " + " + x.ToString() : x.ToString(),
        };
    }
    private string CoefficientOfConstantTerm(int x)
    {
        return x switch
        {
            1 => "+1",
            -1 => "-1",
            0 => "",
            _ => x > 0 ? " + " + x.ToString() : x.ToString(),
        };
    }

    // Update is called once per frame
    void Update()
    {
        int A, B, C;
        System.Random random = new();
        timer += Time.deltaTime;
        if (timer > waitingTime)
        {
            timer = 0;
            // Next(-10, 10) returns -10 through 9, and A is forced nonzero so the x^2 term always
            // appears. For example, A=-1, B=3, C=0 gives "$ - x^2  + 3 x  $".
            A = random.Next(-10, 10);
            B = random.Next(-10, 10);
            C = random.Next(-10, 10);
            if (A == 0)
                A = 1;
            GetComponent<TEXDraw>().text = "$ "
                + IntegerCoefficientOfHighestOrderTerm(A) + " x^2 "
                + IntegerCoefficientsOtherThanTheHighestOrder(B) + (B == 0 ? "" : " x ") + CoefficientOfConstantTerm(C) + " $\n\n" + DateTime.Now.ToString("HH:mm:ss");
        }
    }
}
