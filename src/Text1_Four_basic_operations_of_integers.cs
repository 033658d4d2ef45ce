/*
 * Runs a drill in signed-integer arithmetic and draws it as TeX through a TEXDraw component on the
 * same object. Practice_problem picks two operands for the current operation and level, writes the
 * question and stores the answer in solution. Buttons choose the operation, step the level kept in
 * PlayerPrefs, or reveal the answer. A submitted answer sets flag_solution to a negative code and
 * rewinds timer. Once timer passes waitingTime, Update runs the next problem, a level-up or a
 * level-down, and the Practice_problem call inside that action resets flag_solution to 0, so the
 * action runs only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Text1_Four_basic_operations_of_integers : MonoBehaviour
{
    private float timer;
    /// <summary>
    /// Delay in seconds that Update waits before acting on a pending flag_solution code.
    /// </summary>
    private float waitingTime;
    private int currentLevel;
    private int TypesOfQuestions;//1. + 2. - 3. ✕ 4. ÷
    private int solution;
    /// <summary>
    /// 0 means the problem is open, 1 means the answer is shown, and -1, -2 or -3 ask Update for
    /// the next problem, a level-up or a level-down.
    /// </summary>
    private int flag_solution;
    /// <summary>
    /// Running tally of net right and wrong answers, which sets the level-up and level-down
    /// thresholds.
    /// </summary>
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

    /// <summary>
    /// Wraps a negative operand so that subtraction reads clearly, e.g. 5 and -3 give
    /// "5-\left(-3\right)" rather than "5--3".
    /// </summary>
    string Negative_Parentheses(int x)
    {
        if (x < 0) return "\\left(" + x.ToString() + "\\right)";
        return x.ToString();
    }

    private void Practice_problem(int type)
    {
        TexDrawLib.TEXDraw work_TEXDraw = GetComponent<TexDrawLib.TEXDraw>();
        System.Random random = new System.Random();
        int a, b;

        // Assigning the text, rather than appending to it, replaces the previous problem with the
        // level heading.
        work_TEXDraw.text = currentLevel.ToString() + " Step " + "\n \n";
        // Reopens the problem, so Solution_ButtonClick and InputField_Answer_Submit accept input
        // again and Update stops repeating its last action.
        flag_solution = 0;
        if (type == 1)
        {
            // The upper bound of Next is exclusive, so at level 1 the operands range from -10 to
            // 9.
            a = random.Next(-10 * currentLevel, 10 * currentLevel);
            b = random.Next(-10 * currentLevel, 10 * currentLevel);
            work_TEXDraw.text = work_TEXDraw.text + " $ " + a.ToString() + "+" + Negative_Parentheses(b) + " $ ";
            solution = a + b;
        }

        if (type == 2)
        {
            a = random.Next(-10 * currentLevel, 10 * currentLevel);
            b = random.Next(-10 * currentLevel, 10 * currentLevel);
            work_TEXDraw.text = work_TEXDraw.text + " $ " + a.ToString() + "-" + Negative_Parentheses(b) + " $ ";
            solution = a - b;
        }
        if (type == 3)
        {
            a = random.Next(-10 * currentLevel, 10 * currentLevel);
            b = random.Next(-10 * currentLevel, 10 * currentLevel);
            work_TEXDraw.text = work_TEXDraw.text + " $ " + a.ToString() + "$\\times$" + Negative_Parentheses(b) + " $ ";
            solution = a * b;
        }

        if (type == 4)
        {
            a = random.Next(-10 * currentLevel, 10 * currentLevel);
            b = random.Next(-10 * currentLevel, 10 * currentLevel);
            // A zero divisor becomes 1. The dividend is shown as a*b, so the quotient is always
            // the whole number a, e.g. a=-3, b=4 shows "-12÷4" with solution -3.
            if (b == 0) b = 1;
            work_TEXDraw.text = work_TEXDraw.text + " $ " + (a * b).ToString() + "$\\div$" + Negative_Parentheses(b) + " $ ";
            solution = a;
        }
    }

    public void Step_Down_ButtonClick()//STEP-
    {
        // Reads the level saved under this topic's key, not the field, and never goes below 1.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_integers", 1);
        currentLevel = (currentLevel < 2) ? 1 : currentLevel - 1;
        PlayerPrefs.SetInt("CurrentLevel_Four_basic_operations_of_integers", currentLevel);
        PlayerPrefs.Save();

        // Regenerates the problem with the same operation at the new level.
        Practice_problem(TypesOfQuestions);
    }

    public void Step_Up_ButtonClick()//STEP+
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_integers", 1);
        currentLevel ++;
        PlayerPrefs.SetInt("CurrentLevel_Four_basic_operations_of_integers", currentLevel);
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
        // Cycles through the operations 1→2→3→4→1.
        TypesOfQuestions++;
        if (TypesOfQuestions == 5) TypesOfQuestions = 1;
        Practice_problem(TypesOfQuestions);
    }

    public void Solution_ButtonClick()
    {
        // The answer is appended only once per problem. After a submit has set a negative code,
        // this call does nothing.
        if (flag_solution == 0)
        {
            flag_solution = 1;
            TexDrawLib.TEXDraw work_TEXDraw = GetComponent<TexDrawLib.TEXDraw>();
            work_TEXDraw.text = work_TEXDraw.text + "$=" + solution.ToString() +"$";
        }
    }

    /// <summary>
    /// Net right answers above 8 schedule a level-up, and below 0 a level-down; the tally then
    /// resets to 4. A non-numeric entry is a wrong answer.
    /// </summary>
    public void InputField_Answer_Submit(string text)
    {
        GameObject obj = GameObject.FindWithTag("InputField_Answer");
        // Empty text is ignored, and so is any submit made after the problem has been answered or
        // revealed.
        if (text != "" && flag_solution==0)
        {
            if (int.TryParse(text, out int answer) && answer == solution)
            {
                // Must run before flag_solution changes, because it appends the answer only while
                // the flag is 0.
                Solution_ButtonClick();
                LevelUpCount++;
                flag_solution = -1;
                // With waitingTime 1, starting timer at -2 leaves the answer on screen for about 3
                // seconds before Update moves on.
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
                // A wrong answer leaves flag_solution at 0, so the same problem stays open, and
                // each retry lowers the tally again.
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

        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_integers", 1);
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
            // Resetting timer makes Update check the flag once per second.
            timer = 0f;
            if (flag_solution == -1)
            {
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
