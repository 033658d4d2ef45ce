/*
 * Runs an arithmetic drill on positive whole numbers and draws it as TeX in the TEXDraw component
 * on this object. Practice_problem picks operands so that each answer is a natural number, then
 * stores it in solution. Operation buttons, level steps saved in PlayerPrefs and the reveal button
 * all regenerate the problem or update its text. After a submit, flag_solution holds a pending
 * code and timer is rewound. Update then waits past waitingTime and starts the next problem, a
 * level-up or a level-down, and Practice_problem clears the code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Text1_Four_basic_operations_of_natural_numbers : MonoBehaviour
{
    private float timer;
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
    /// Net count of right minus wrong answers, starting at 4.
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


    private void Practice_problem(int type)
    {
        TexDrawLib.TEXDraw work_TEXDraw = GetComponent<TexDrawLib.TEXDraw>();
        System.Random random = new System.Random();
        int a, b;

        work_TEXDraw.text = currentLevel.ToString() + " Step " + "\n \n";
        // Reopening the problem lets answers be accepted again and stops Update from repeating its
        // last action.
        flag_solution = 0;
        if (type == 1)
        {
            // The upper bound of Next is exclusive, so at level 1 the operands range from 1 to 9.
            a = random.Next(1, 10 * currentLevel);
            b = random.Next(1, 10 * currentLevel);
            work_TEXDraw.text = work_TEXDraw.text + " $ " + a.ToString() + "+" + b.ToString() + " $ ";
            solution = a + b;
        }

        if (type == 2)
        {
            // Keeping b below a gives a positive difference, e.g. at level 1 a is 2 to 9 and b is
            // 1 to a-1.
            a = random.Next(2, 10 * currentLevel);
            b = random.Next(1, a);
            work_TEXDraw.text = work_TEXDraw.text + " $ " + a.ToString() + "-" + b.ToString() + " $ ";
            solution = a - b;
        }
        if (type == 3)
        {
            a = random.Next(1, 10 * currentLevel);
            b = random.Next(1, 10 * currentLevel);
            work_TEXDraw.text = work_TEXDraw.text + " $ " + a.ToString() + "$\\times$" + b.ToString() + " $ ";
            solution = a * b;
        }

        if (type == 4)
        {
            a = random.Next(1, 10 * currentLevel);
            b = random.Next(1, 10 * currentLevel);
            // Showing a*b as the dividend makes the division exact, e.g. a=7, b=3 shows "21÷3"
            // with solution 7.
            work_TEXDraw.text = work_TEXDraw.text + " $ " + (a*b).ToString() + "$\\div$" + b.ToString() + " $ ";
            solution = a;
        }
    }

    public void Step_Down_ButtonClick()//STEP-
    {
        // Uses the value saved for this topic and clamps it at 1.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_natural_numbers", 1);
        currentLevel = (currentLevel < 2) ? 1 : currentLevel - 1;
        PlayerPrefs.SetInt("CurrentLevel_Four_basic_operations_of_natural_numbers", currentLevel);
        PlayerPrefs.Save();

        Practice_problem(TypesOfQuestions);
    }

    public void Step_Up_ButtonClick()//STEP+
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_natural_numbers", 1);
        currentLevel ++;
        PlayerPrefs.SetInt("CurrentLevel_Four_basic_operations_of_natural_numbers", currentLevel);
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
        // Moves through the operations in order and wraps from 4 back to 1.
        TypesOfQuestions++;
        if (TypesOfQuestions == 5) TypesOfQuestions = 1;
        Practice_problem(TypesOfQuestions);
    }

    public void Solution_ButtonClick()
    {
        // Limits the revealed answer to one append per problem.
        if (flag_solution == 0)
        {
            flag_solution = 1;
            TexDrawLib.TEXDraw work_TEXDraw = GetComponent<TexDrawLib.TEXDraw>();
            work_TEXDraw.text = work_TEXDraw.text + "$=" + solution.ToString() +"$";
        }
    }

    public void InputField_Answer_Submit(string text)
    {
        GameObject obj = GameObject.FindWithTag("InputField_Answer");
        // Submits are ignored while the text is empty or the problem is already answered.
        if (text != "" && flag_solution==0)
        {
            if (int.TryParse(text, out int answer) && answer == solution)
            {
                // Called first, while flag_solution is still 0, so that the answer gets appended.
                Solution_ButtonClick();
                LevelUpCount++;
                flag_solution = -1;
                // Starts timer at -2 so the answer stays visible for about 3 seconds before Update
                // acts.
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
                // The flag stays at 0, so the user can retry the same problem, and every failed
                // try counts.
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

        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Four_basic_operations_of_natural_numbers", 1);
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
            // Resets timer so that Update acts at most once each second.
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
