/*
 * Runs a drill on fractions with signed numerators and denominators. Practice_problem combines two
 * random fractions, shows the reduced result as a template such as -\frac{n}{m} or m, and asks for
 * one whole number: m+n for a fraction, or m for an integer. The GCD-based helpers reduce each
 * fraction, choose its sign and build the answer. problem1 keeps its opening "$" open, so
 * Solution_ButtonClick can append the real value before closing it. Submitting, the delayed Update
 * actions and the PlayerPrefs level steps follow the same flag_solution and timer protocol as the
 * other drills.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Text1_Four_basic_operations_of_rational_numbers : MonoBehaviour
{
    private float timer;
    private float waitingTime;
    private int currentLevel;
    private int TypesOfQuestions;//1. + 2. - 3. ✕ 4. ÷
    private string problem1;
    private string problem2;
    /// <summary>
    /// The whole number the user must type. solution1 is the reduced value in TeX, which is shown
    /// on reveal.
    /// </summary>
    private int solution;
    private string solution1;
    /// <summary>
    /// 0 means the problem is open, 1 means the answer is shown, and -1, -2 or -3 are actions
    /// pending for Update.
    /// </summary>
    private int flag_solution;
    private int LevelUpCount;

    string IntegerCoefficientOfHighestOrderTerm(int x)//最高次項の整数係数
    {
        if (x == 1) return "";
        if (x == -1) return "-";
        if (x == 0) return "";
        return x.ToString();
    }

    string IntegerCoefficientsOtherThanTheHighestOrder(int x)//最高次項以外の整数係数
    {
        if (x == 1) return "+";
        if (x == -1) return "-";
        if (x == 0) return "";
        if (x < 0) return x.ToString();
        return " + " + x.ToString();
    }

    string CoefficientOfConstantTerm(int x)
    {
        if (x == 1) return "+1";
        if (x == -1) return "-1";
        if (x == 0) return "";
        if (x < 0) return x.ToString();
        return " + " + x.ToString();
    }

    string Negative_Parentheses(int x)
    {
        if (x < 0) return "\\left(" + x.ToString() + "\\right)";
        return x.ToString();
    }

    /// <summary>
    /// Euclid's algorithm, in which the result can be negative because % keeps the sign of its
    /// dividend. For example GCD(4,-6) gives -2, and GCD(0,y) gives y.
    /// </summary>
    int GCD(int num1, int num2)
    {
        while (num2 != 0)
        {
            int work;
            work = num1 % num2;
            num1 = num2;
            num2 = work;
        }
        return num1;
    }

    /// <summary>
    /// Reduces x/y, puts the sign in front and drops it from the parts. For example (-6,4): the
    /// product is negative, so the sign is "-". GCD is -2 and |4/-2|=2, so the result is
    /// "-\frac{3}{2}". A reduced denominator of 1 gives the integer alone.
    /// </summary>
    string Fraction_reduction(int x,int y)
    {
        string str_Plus;
        string str_Body;
        // The product is taken in long so that the sign test cannot overflow.
        if ((long)x * y < 0) str_Plus = "-"; else str_Plus = "";
        if (Math.Abs(y/ GCD(x, y)) != 1)
        {
            if (x != 0) str_Body= "\\displaystyle \\frac{" + Math.Abs(x / GCD(x, y)).ToString() + "}{" + Math.Abs(y / GCD(x, y)).ToString() + "}"; else str_Body = "0";
        }
        else
        {
            str_Body = Math.Abs(x / GCD(x, y)).ToString();
        }
        return str_Plus + str_Body;
    }

    string Negative_Parentheses_Fraction_reduction(int x, int y)
    {
        if (x*y < 0) return "\\left(" + Fraction_reduction(x,y) + "\\right)";
        return Fraction_reduction(x, y);
    }

    /// <summary>
    /// Answer key that matches Fraction_reduction: a reduced fraction gives
    /// |numerator|+|denominator|, e.g. 3/2 gives 5, and a reduced integer gives its absolute value.
    /// </summary>
    int Fraction_reduction_solution(int x, int y)
    {
        if (Math.Abs(y / GCD(x, y)) != 1)
        {
            if (x != 0) return Math.Abs(x / GCD(x, y)) + Math.Abs(y / GCD(x, y));
            return 0;
        }
        return Math.Abs(x / GCD(x, y));
    }

    /// <summary>
    /// Shows the sign and shape of the result with the numbers hidden as n and m, so that the
    /// question never reveals the answer.
    /// </summary>
    string Fraction_reduction_Form(int x, int y)
    {
        string str_Plus;
        string str_Body;
        if ((long)x * y < 0) str_Plus = "-"; else str_Plus = "";
        if (Math.Abs(y / GCD(x, y)) != 1)
        {
            if (x != 0) str_Body = "\\displaystyle \\frac{" + "n" + "}{" + "m" + "}"; else str_Body = "0";
        }
        else
        {
            str_Body = "m";
        }
        return str_Plus + str_Body;
    }

    /// <summary>
    /// Picks the question that matches the shape chosen by Fraction_reduction_Form: m+n for a
    /// fraction, or m for an integer.
    /// </summary>
    string Fraction_reduction_problem(int x, int y)
    {
        string str_Body;
        if (Math.Abs(y / GCD(x, y)) != 1)
        {
            if (x != 0) str_Body = "For coprime natural numbers $m$ and $n$,\n \n what is the value of $m+n$?"; else str_Body = "0";
        }
        else
        {
            str_Body = "What is the value of the nonnegative integer $m$?";
        }
        return str_Body;
    }

    /// <summary>
    /// type selects the operation, 1 to 4. Operands fall in [-10*level, 10*level), and the upper
    /// bound is exclusive.
    /// </summary>
    private void Practice_problem(int type)
    {
        TexDrawLib.TEXDraw work_TEXDraw = GetComponent<TexDrawLib.TEXDraw>();
        System.Random random = new System.Random();
        int a, b, c, g;

        // problem1 gets the level heading and, further on, the equation without its closing "$".
        // The closing "$" is added when the text is drawn.
        problem1 = currentLevel.ToString() + " Step " + "\n \n";
        flag_solution = 0;
        a = random.Next(-10 * currentLevel, 10 * currentLevel);
        b = random.Next(-10 * currentLevel, 10 * currentLevel);
        c = random.Next(-10 * currentLevel, 10 * currentLevel);
        g = random.Next(-10 * currentLevel, 10 * currentLevel);
        // b and g are denominators, so zero becomes 1.
        if (b == 0) b = 1;
        if (g == 0) g = 1;

        //問題
        if (type == 1)
        {
            // a/b + c/g is (a*g+b*c)/(b*g). For example 1/2 + 1/3 gives 5/6, so the expected
            // answer is 11.
            problem1 = problem1 + " $ " + Fraction_reduction(a, b) + "+" + Negative_Parentheses_Fraction_reduction(c, g) + "=" + Fraction_reduction_Form(a * g + b * c, b * g);
            problem2 = Fraction_reduction_problem(a * g + b * c, b * g);
            work_TEXDraw.text = problem1 + "$ " + "\n" + "\n" + problem2;
            solution1 = Fraction_reduction(a * g + b * c, b * g);
            solution = Fraction_reduction_solution(a*g+b*c, b*g);
        }
        if (type == 2)
        {
            problem1 = problem1 + " $ " + Fraction_reduction(a, b) + "-" + Negative_Parentheses_Fraction_reduction(c, g) + "=" + Fraction_reduction_Form(a * g - b * c, b * g);
            problem2 = Fraction_reduction_problem(a * g - b * c, b * g);
            work_TEXDraw.text = problem1 + "$ " + "\n" + "\n" + problem2;
            solution1 = Fraction_reduction(a * g - b * c, b * g);
            solution = Fraction_reduction_solution(a * g - b * c, b * g);
        }
        if (type == 3)
        {
            // The product is (a*c)/(b*g), and the helpers reduce it.
            problem1 = problem1 + " $ " + Fraction_reduction(a, b) + "\\times" + Negative_Parentheses_Fraction_reduction(c, g) + "=" + Fraction_reduction_Form(a * c, b * g);
            problem2 = Fraction_reduction_problem(a * c, b * g);
            work_TEXDraw.text = problem1 + "$ " + "\n" + "\n" + problem2;
            solution1 = Fraction_reduction(a * c, b * g);
            solution = Fraction_reduction_solution(a * c, b * g);
        }
        // c becomes the numerator of the divisor's reciprocal, so it must not be zero before
        // division. The three earlier operations run before this change and can still use c=0.
        if (c == 0) c = 1;
        if (type == 4)
        {
            // Dividing by c/g gives (a*g)/(b*c).
            problem1 = problem1 + " $ " + Fraction_reduction(a, b) + "\\div" + Negative_Parentheses_Fraction_reduction(c, g) + "=" + Fraction_reduction_Form(a * g, b * c);
            problem2 = Fraction_reduction_problem(a * g, b * c);
            work_TEXDraw.text = problem1 + "$ " + "\n" + "\n" + problem2;
            solution1 = Fraction_reduction(a * g, b * c);
            solution = Fraction_reduction_solution(a * g, b * c);
        }
    }

    public void Step_Down_ButtonClick()//STEP-
    {
        // Reads this topic's saved level and clamps it at 1.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_rational_numbers", 1);
        currentLevel = (currentLevel < 2) ? 1 : currentLevel - 1;
        PlayerPrefs.SetInt("CurrentLevel_Four_basic_operations_of_rational_numbers", currentLevel);
        PlayerPrefs.Save();

        Practice_problem(TypesOfQuestions);
    }

    public void Step_Up_ButtonClick()//STEP+
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_rational_numbers", 1);
        currentLevel ++;
        PlayerPrefs.SetInt("CurrentLevel_Four_basic_operations_of_rational_numbers", currentLevel);
        PlayerPrefs.Save();

        Practice_problem(TypesOfQuestions);
    }

    public void plus_ButtonClick()//+
    {
        TypesOfQuestions = 1;
        Practice_problem(TypesOfQuestions);
    }

    public void subtract_ButtonClick()//-
    {
        TypesOfQuestions = 2;
        Practice_problem(TypesOfQuestions);
    }

    public void multiply_ButtonClick()//x
    {
        TypesOfQuestions = 3;
        Practice_problem(TypesOfQuestions);
    }

    public void divide_ButtonClick()//÷
    {
        TypesOfQuestions = 4;
        Practice_problem(TypesOfQuestions);
    }

    public void Next_Problem_ButtonClick()//NP
    {
        // Rotates the operation 1→2→3→4→1.
        TypesOfQuestions++;
        if (TypesOfQuestions == 5) TypesOfQuestions = 1;
        Practice_problem(TypesOfQuestions);
    }

    public void Solution_ButtonClick()
    {
        if (flag_solution == 0)
        {
            flag_solution = 1;
            TexDrawLib.TEXDraw work_TEXDraw = GetComponent<TexDrawLib.TEXDraw>();
            // Rebuilds the text instead of appending to it. The reduced value goes after the
            // template inside the still-open math span, and the numeric answer goes after the
            // question.
            work_TEXDraw.text = problem1 + "=" + solution1 + "$ " + "\n" + "\n" + problem2 + " "+ solution;
        }
    }

    /// <summary>
    /// LevelUpCount starts at 4. Above 8 a level-up is scheduled, and below 0 a level-down; both
    /// reset it to 4. So 5 net right answers raise the level and 5 net wrong ones lower it.
    /// Text that is not a number is a wrong answer.
    /// </summary>
    public void InputField_Answer_Submit(string text)
    {
        GameObject obj = GameObject.FindWithTag("InputField_Answer");
        // Ignores empty text and any submit made once the problem is no longer open.
        if (text != "" && flag_solution == 0)
        {
            if (int.TryParse(text, out int answer) && answer == solution)
            {
                // Runs before flag_solution changes, because the reveal needs the flag to be 0.
                Solution_ButtonClick();
                LevelUpCount++;
                flag_solution = -1;
                // Starting timer at -2 with waitingTime 1 shows the answer for about 3 seconds.
                timer = -2;

                if(LevelUpCount > 8)
                {
                    LevelUpCount = 4;
                    flag_solution = -2;
                    timer = -2;
                }
            }
            else
            {
                // The problem stays open after a miss, so repeated wrong tries keep lowering the
                // tally.
                LevelUpCount--;
                if (LevelUpCount < 0)
                {
                    LevelUpCount = 4;
                    flag_solution = -3;
                    timer = -2;
                }
            }
        }
    }

    public void Home_ButtonClick()//Home
    {
        SceneManager.LoadScene("Learning_List");
    }

    // Start is called before the first frame update
    void Start()
    {
        timer = -2f;//最初に二秒多くとる
        waitingTime = 1f;

        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_rational_numbers", 1);
        TypesOfQuestions = 1;
        flag_solution = 0;
        LevelUpCount = 4;
        Practice_problem(TypesOfQuestions);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > waitingTime)
        {
            // Each time timer passes waitingTime it is reset, so pending codes are checked about
            // once a second.
            timer = 0f;
            if (flag_solution == -1)
            {
                // Practice_problem, reached through this call, sets flag_solution back to 0, so
                // the action fires once.
                Next_Problem_ButtonClick();
            }
            if (flag_solution == -2)
            {
                Step_Up_ButtonClick();
            }
            if (flag_solution == -3)
            {
                Step_Down_ButtonClick();
            }
        }
    }
}
