/*
 * Runs a fraction arithmetic drill: builds a random sum, difference, product or quotient of two
 * fractions, shows it as TeX in the attached TEXDraw, and checks a typed integer answer. Button
 * handlers choose the operation or level and call Practice_problem, which stores the problem text
 * and expected answer in fields read by Solution_ButtonClick and the answer handler. The level
 * persists in PlayerPrefs. A checked answer sets flag_solution to a negative code and rewinds
 * timer, and Update then moves to the next problem or steps the level up or down.
 */
using TexDrawLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;


public class Text1_Quadratic_equation : MonoBehaviour
{
    private int Used_Number;
    /// <summary>
    /// Counts seconds toward waitingTime; setting it negative delays Update's next action.
    /// </summary>
    private float timer;
    private float waitingTime;
    private int currentLevel;
    /// <summary>
    /// 1 is addition, 2 subtraction, 3 multiplication and 4 division.
    /// </summary>
    private int TypesOfQuestions;
    private string problem1;
    private string problem2;
    /// <summary>
    /// The integer the player must type: m+n for a reduced fraction, or the integer's magnitude.
    /// </summary>
    private int solution;
    private string solution1;
    /**            해결               **/
    private int flag_solution;
    /// <summary>
    /// Starts at 4 and moves up or down with each checked answer; passing 8 or dropping below 0
    /// changes the level and resets it to 4.
    /// </summary>
    private int LevelUpCount;
    public void Used_Number_Dropdown_change(int n)
    {
        Used_Number = n;
        Practice_problem(1);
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
    /// <summary>
    /// For example, -3 becomes "\left(-3\right)", so a negative number reads clearly after an
    /// operator.
    /// </summary>
    private string Negative_Parentheses(int x)
    {
        return x >= 0 ? x.ToString() : "\\left(" + x.ToString() + "\\right)";
    }
    /// <summary>
    /// Euclid's algorithm. The sign of the result follows the operands, e.g. GCD(4, -6) returns -2,
    /// so callers take Math.Abs of the quotients. GCD(0, y) returns y.
    /// </summary>
    private int GCD(int num1, int num2)
    {
        int tmp = 0;
        while (num2 != 0)
        {
            tmp = num1 % num2;
            num1 = num2;
            num2 = tmp;
        }
        return num1;
    }
    /// <summary>
    /// 약분한 결과
    /// </summary>
    private string Fraction_reduction(int x, int y)
    {
        // The sign comes from the product, computed in long so a large product cannot overflow.
        // For example, x=-6, y=4 gives g=-2 and the result "-\displaystyle \frac{3}{2}". A zero
        // numerator reduces to denominator 1 and prints "0".
        string sign = ((long)x * y) < 0 ? "-" : "";
        string body = Math.Abs(y / GCD(x, y)) == 1 ? Math.Abs(x / GCD(x, y)).ToString() 
            : x!=0 ? "\\displaystyle \\frac{"+ Math.Abs(x / GCD(x, y)).ToString() + "}" + "{" + Math.Abs(y / GCD(x, y)).ToString()+ "}":"0";
        return (sign + body);
    }
    /// <summary>
    /// 약분한 결과
    /// </summary>
    private string Negative_Parentheses_Fraction_reduction(int x, int y)=>(x* y)< 0 ? "\\left("+ Fraction_reduction(x, y)+ "\\right)" : Fraction_reduction(x, y);
    /// <summary>
    /// m + n
    /// </summary>
    private int Fraction_reduction_solution(int x, int y)=>Math.Abs(y / GCD(x, y)) == 1 ? Math.Abs(x / GCD(x, y)) : x!=0 ? Math.Abs(x / GCD(x, y)) + Math.Abs(y / GCD(x, y)) : 0;
    private string Fraction_reduction_Form(int x, int y)
    {
        string sign = ((long)x * y) < 0 ? "-" : "";
        // Shows the shape of the answer with letters in place of the values, keeping the real
        // sign.
        string body = Math.Abs(y / GCD(x, y)) != 1 ? x != 0 ? "\\displaystyle \\frac{n}{m}" : "0" : "m";
        return (sign + body);
    }
    private string Fraction_reduction_problem(int x, int y)
    {
        return Math.Abs(y / GCD(x, y)) != 1 ? x!=0? "For coprime natural numbers $m$ and $n$,\n \n what is the value of $m+n$?" : "0" : "What is the value of the nonnegative integer $m$?";
    }
    private void Practice_problem(int type)
    {
        TEXDraw tex = GetComponent<TEXDraw>();
        System.Random random = new();
        problem1 = currentLevel.ToString() + " Step \n \n";
        flag_solution = 0;
        
        
        int num1, num2, den1, den2;

        // The operand range widens with the level; level 2 draws from -20 to 19. Zero denominators
        // are then replaced by 1.
        num1 = random.Next(-10 * currentLevel, 10 * currentLevel);
        den1 = random.Next(-10 * currentLevel, 10 * currentLevel);
        num2 = random.Next(-10 * currentLevel, 10 * currentLevel);
        den2 = random.Next(-10 * currentLevel, 10 * currentLevel);
        if (den1 == 0)
            den1 = 1;
        if (den2 == 0)
            den2 = 1;
        if (type == 1) 
        {
            // The sum is cross-multiplied over the product of the denominators and then reduced.
            // For example, 1/2 + (-1/3) gives 1/6 and an answer of 7.
            problem1 = problem1 + " $ " + Fraction_reduction(num1, den1) + "+"
                                        + Negative_Parentheses_Fraction_reduction(num2, den2) + "=" + Fraction_reduction_Form(num1 * den2 + den1 * num2, den1 * den2);
            problem2 = Fraction_reduction_problem(num1 * den2 + den1 * num2, den1 * den2);
            tex.text = problem1 + "$ \n\n" + problem2;
            solution1= Fraction_reduction(num1 * den2 + den1 * num2, den1 * den2);
            solution = Fraction_reduction_solution(num1 * den2 + den1 * num2, den1 * den2);
        }
        if (type == 2)
        {
            problem1 = problem1 + " $ " + Fraction_reduction(num1, den1) + "-"
                                        + Negative_Parentheses_Fraction_reduction(num2, den2) + "=" + Fraction_reduction_Form(num1 * den2 - den1 * num2, den1 * den2);
            problem2 = Fraction_reduction_problem(num1 * den2 - den1 * num2, den1 * den2);
            tex.text = problem1 + "$ \n\n" + problem2;
            solution1= Fraction_reduction(num1 * den2 - den1 * num2, den1 * den2);
            solution = Fraction_reduction_solution(num1 * den2 - den1 * num2, den1 * den2);
        }
        if (type == 3)
        {
            problem1 = problem1 + " $ " + Fraction_reduction(num1, den1) + "\\times"
                                        + Negative_Parentheses_Fraction_reduction(num2, den2) + "=" + Fraction_reduction_Form(num1 * num2, den1 * den2);
            problem2 = Fraction_reduction_problem(num1 * num2, den1 * den2);
            tex.text = problem1 + "$ \n\n" + problem2;
            solution1= Fraction_reduction(num1 * num2, den1 * den2);
            solution = Fraction_reduction_solution(num1 * num2, den1 * den2);
        }
        // This runs after the first three types, so only division is affected; it keeps the
        // divisor nonzero.
        if (num2 == 0)
            num2 = 1;
        if (type == 4)
        {
            // Division multiplies by the reciprocal, giving (num1*den2)/(den1*num2).
            problem1 = problem1 + " $ " + Fraction_reduction(num1, den1) + "\\div"
                                        + Negative_Parentheses_Fraction_reduction(num2, den2) + "=" + Fraction_reduction_Form(num1 * den2, den1 * num2);
            problem2 = Fraction_reduction_problem(num1 * den2, den1 * num2);
            tex.text = problem1 + "$ \n\n" + problem2;
            solution1= Fraction_reduction(num1 * den2, den1 * num2);
            solution = Fraction_reduction_solution(num1 * den2, den1 * num2);
        }
    }

    public void Step_Down_ButtonClick()
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Quadratic_equation", 1);
        // The level never drops below 1 and is saved before a new problem of the same type is
        // built.
        currentLevel = currentLevel < 2 ? 1 : currentLevel - 1;
        PlayerPrefs.SetInt("CurrentLevel_Quadratic_equation", currentLevel);
        PlayerPrefs.Save();
        Practice_problem(TypesOfQuestions);
    }
    public void Step_Up_ButtonClick()
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Quadratic_equation", 1);
        // There is no upper bound on the level.
        currentLevel+=1;
        PlayerPrefs.SetInt("CurrentLevel_Quadratic_equation", currentLevel);
        PlayerPrefs.Save();
        Practice_problem(TypesOfQuestions);
    }
    public void plus_ButtonClick()
    {
        TypesOfQuestions = 1;
        Practice_problem(TypesOfQuestions);
    }
    public void subtract_ButtonClick()
    {
        TypesOfQuestions = 2;
        Practice_problem(TypesOfQuestions);
    }
    public void multiply_ButtonClick()
    {
        TypesOfQuestions = 3;
        Practice_problem(TypesOfQuestions);
    }
    public void divide_ButtonClick()
    {
        TypesOfQuestions = 4;
        Practice_problem(TypesOfQuestions);
    }
    public void Next_Problem_ButtonClick()
    {
        // Cycles through the types 1, 2, 3, 4 and back to 1.
        TypesOfQuestions = TypesOfQuestions == 4? 1 : TypesOfQuestions + 1;
        Practice_problem(TypesOfQuestions);
    }
    public void Solution_ButtonClick()
    {
        // Acts only on an unanswered problem, and setting the flag to 1 also blocks further
        // answers. problem1 still has its math mode open, so "=" + solution1 stays inside it.
        if (flag_solution == 0)
        {
            flag_solution = 1;
            GetComponent<TEXDraw>().text = problem1 + "=" + solution1 + "$ \n\n" + problem2 + " " + solution;
        }
    }
    public void InputField_Answer_Submit(string text)
    {
        GameObject inputfieldForAnswer;
        inputfieldForAnswer = GameObject.FindWithTag("InputField_Answer");
        // Empty input is ignored, as is any input once the solution is shown or an action is
        // pending.
        if (text != "" && flag_solution == 0)
        {
            // Text that is not an integer is a wrong answer.
            if (Int32.TryParse(text, out int answer) && answer == solution)
            {
                // Shows the worked solution, then replaces flag 1 with -1 so that Update advances.
                Solution_ButtonClick();
                LevelUpCount++;
                flag_solution = -1;
                // With waitingTime 1 this sets timer to -2, so Update acts about three seconds
                // later.
                timer = waitingTime * -1 - 1;
                // Starting from 4, five net correct answers reach 9 and raise the level instead of
                // only moving on.
                if (LevelUpCount > 8)
                {
                    LevelUpCount = 4;
                    flag_solution = -2;
                    timer = waitingTime * -1 - 1;
                }
            }
            else
            {
                // A wrong answer leaves flag_solution at 0, so the player can try again. Five net
                // wrong answers from 4 reach -1 and lower the level.
                LevelUpCount--;
                if (LevelUpCount < 0)
                {
                    LevelUpCount = 4;
                    flag_solution = -3;
                    timer = waitingTime * -1 - 1;
                }


            }
        }
    }
    public void Home_ButtonClick()
    {
        SceneManager.LoadScene("Learning_List");
    }
    
    // Start is called before the first frame update
    void Start()
    {
        Used_Number = 0;
        // The negative start delays Update's first check.
        timer = -2;
        waitingTime = 1;
        currentLevel = PlayerPrefs.GetInt("CurrentLevel_Quadratic_equation", 1);
        TypesOfQuestions = 1;
        flag_solution = 0;
        LevelUpCount = 4;


        Practice_problem(TypesOfQuestions);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Each handler below calls Practice_problem, which resets flag_solution to 0, so each
        // pending action runs only once.
        if (timer > waitingTime)
        {
            timer = 0;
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
