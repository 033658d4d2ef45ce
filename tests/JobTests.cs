/*
 * Runs the game's scenes through Program.Load, which builds and wires the objects and sends Start.
 * Frames are pushed by setting Time.deltaTime and sending Update, and UI events by sending the
 * handler's name with SendMessage. Each test reads the TeX text a drill shows, parses the problem
 * into exact fractions, works out the expected answer and submits it as text. The saved levels and
 * the requested scene are static and shared across tests. So tests set the level before loading a
 * drill and clear the requested scene before checking it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TexDrawLib;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// PlayerPrefs and the scene asked for are static in the stand-ins, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/jobs.md, run through the scenes of the start: Start on load, then Update and
/// the UI events through SendMessage. Each problem is read from the display and worked out here.
/// </summary>
public class JobTests
{
    /// <summary>
    /// An optionally negative whole number or a \displaystyle \frac{n}{m}; the sign sits outside
    /// the fraction.
    /// </summary>
    const string Fraction = @"-?(?:\d+|\\displaystyle \\frac\{\d+\}\{\d+\})";
    /// <summary>
    /// In the whole-number drills, times and div close and reopen math mode around the sign, and a
    /// negative second operand appears only as \left(-digits\right).
    /// </summary>
    const string WholeProblem = @"\$ (?<a>-?\d+)(?<op>\+|-|\$\\times\$|\$\\div\$)(?<b>\d+|\\left\(-\d+\\right\)) \$";
    /// <summary>
    /// In the fraction drills the operator has no dollar signs, and the match stops at the "=" that
    /// follows the second operand.
    /// </summary>
    const string FractionProblem = @"\$ (?<a>" + Fraction + @")(?<op>\+|-|\\times|\\div)(?<b>" + Fraction + @"|\\left\(" + Fraction + @"\\right\))=";
    /// <summary>
    /// The four drill scenes, fed to the theories below through MemberData.
    /// </summary>
    public static readonly TheoryData<string> Drills = new TheoryData<string>
    {
        "Four_basic_operations_of_natural_numbers", "Four_basic_operations_of_integers", "Four_basic_operations_of_rational_numbers", "Quadratic_equation",
    };
    /// <summary>
    /// In the order of the plus, subtract, multiply and divide buttons, spelled as Read returns
    /// them, so an index (i + 1) % 4 wraps divide back to plus.
    /// </summary>
    static readonly string[] Operators = { "+", "-", "times", "div" };

    static string Display(GameObject obj) => obj.GetComponent<TEXDraw>().text;

    /// <summary>
    /// Load names each script's object after its type, so a script name finds the object that holds
    /// it.
    /// </summary>
    static GameObject Script(string scene, string name) => Program.Load(scene).Find(obj => obj.name == name);

    static GameObject OpenDrill(string scene, int level)
    {
        // Written before Load, so the level is already stored when Load sends Start.
        PlayerPrefs.SetInt("CurrentLevel_" + scene, level);
        // The drill scenes hold one script, and Load adds a script's object before the objects for
        // its serialized fields, so index 0 is the drill.
        return Program.Load(scene)[0];
    }

    // Frames of half a second, so the timers meet their bounds exactly.
    static void Wait(GameObject obj, float seconds)
    {
        Time.deltaTime = 0.5f;
        // Runs ceil(seconds * 2) frames: Wait 0.5 is one frame, and Wait 2.5 is five.
        for (int frame = 0; frame < seconds * 2; frame++) obj.SendMessage("Update");
    }

    static (long Num, long Den) Value(string tex)
    {
        // Takes the first number in the text: group 1 is the sign, groups 2 and 3 are numerator
        // and denominator, group 4 is a whole number; "\left(-7\right)" yields (-7, 1).
        Match m = Regex.Match(tex, @"(-?)(?:\\displaystyle \\frac\{(\d+)\}\{(\d+)\}|(\d+))");
        long sign = m.Groups[1].Value == "-" ? -1 : 1;
        return m.Groups[4].Success ? (sign * long.Parse(m.Groups[4].Value), 1) : (sign * long.Parse(m.Groups[2].Value), long.Parse(m.Groups[3].Value));
    }

    /// <summary>
    /// The operator of the problem shown ("+", "-", "times", "div") and its exact result, reduced
    /// with a positive denominator.
    /// </summary>
    static (string Op, long Num, long Den) Read(string display)
    {
        Match m = Regex.Match(display, WholeProblem);
        // The whole-number form is tried first and the fraction form second; a failed match fails
        // the test with the display as its message.
        if (!m.Success) m = Regex.Match(display, FractionProblem);
        Assert.True(m.Success, display);
        (long an, long ad) = Value(m.Groups["a"].Value);
        (long bn, long bd) = Value(m.Groups["b"].Value);
        // Both "$\times$" and "\times" become "times", while "+" and "-" pass through unchanged.
        string op = m.Groups["op"].Value.Trim('$').TrimStart('\\');
        (long num, long den) = op switch
        {
            "+" => (an * bd + bn * ad, ad * bd),
            "-" => (an * bd - bn * ad, ad * bd),
            "times" => (an * bn, ad * bd),
            _ => (an * bd, ad * bn),
        };
        // Euclid on |den| and |num|, then the sign of den moves into the divisor so the reduced
        // denominator comes out positive. Example: 3/4 div (-1/2) gives 6 / -4, gcd 2, divisor -2,
        // result (-3, 2). A zero numerator leaves gcd = |den|, giving 0/1.
        long gcd = Math.Abs(den);
        for (long rest = Math.Abs(num); rest != 0;) (gcd, rest) = (rest, gcd % rest);
        gcd *= Math.Sign(den);
        return (op, num / gcd, den / gcd);
    }

    // The answer to type: the result in the whole-number drills, m+n for n/m (m for a whole
    // number) in the fraction drills.
    static long Answer(string display)
    {
        (string _, long num, long den) = Read(display);
        // Only the fraction drills' displays contain "value of"; their answer for -3/2 is 3 + 2 =
        // 5, and for a whole result -4 it is 4.
        if (!display.Contains("value of")) return num;
        return den == 1 ? Math.Abs(num) : Math.Abs(num) + den;
    }

    /// <summary>
    /// The answer goes in as text, as an input field would send it.
    /// </summary>
    static void Submit(GameObject drill, long answer) => drill.SendMessage("InputField_Answer_Submit", answer.ToString());

    [Theory]
    [InlineData("Splash", "MySceneManager", "Front1")]
    [InlineData("Front1", "MySceneManager1", "Learning_List")]
    public void Timer_loads_its_scene_once_after_5_seconds(string scene, string script, string next)
    {
        GameObject timer = Script(scene, script);
        // Cleared so that a request left over from another test is not taken for this timer's.
        SceneManager.requestedScene = null;
        Wait(timer, 5);
        // Ten frames of 0.5 s make 5 seconds, and no scene is asked for yet.
        Assert.Null(SceneManager.requestedScene);
        Wait(timer, 0.5f);
        Assert.Equal(next, SceneManager.requestedScene);
        SceneManager.requestedScene = null;
        Wait(timer, 10);
        // Ten more seconds of frames make no second request.
        Assert.Null(SceneManager.requestedScene);
    }

    [Fact]
    public void Banner_shows_a_quadratic_with_zero_terms_left_out_every_2_seconds()
    {
        GameObject banner = Script("Splash", "Text1");
        Wait(banner, 2);
        // Four frames of 0.5 s show nothing yet.
        Assert.Null(Display(banner));
        // The coefficients vary, so many draws are checked. A coefficient of 1 is left out, -1
        // shows as a bare "-", and zero terms are dropped, followed by the time.
        for (int i = 0; i < 200; i++)
        {
            Wait(banner, 2.5f);
            Assert.Matches(@"^\$ (-?[1-9]\d*|-)? x\^2 ((\+|-| \+ [1-9]\d*|-[1-9]\d*) x )?(\+1|-1| \+ [1-9]\d*|-[1-9]\d*)? \$\n\n\d\d:\d\d:\d\d$", Display(banner));
        }
    }

    [Fact]
    public void Title_clock_shows_the_time_and_the_title_about_once_a_second()
    {
        GameObject title = Script("Front1", "Game_title");
        Wait(title, 1);
        // Nothing is shown after one second, but the text appears by one and a half.
        Assert.Null(Display(title));
        Wait(title, 0.5f);
        Assert.Matches(@"^\d\d:\d\d:\d\d\n \nMath  Wizard$", Display(title));
    }

    [Fact]
    public void Topic_menu_loads_the_drills_and_opens_the_practice_address()
    {
        GameObject menu = Script("Learning_List", "MySceneManager_Learning_List");
        string[] drills = { "Four_basic_operations_of_natural_numbers", "Four_basic_operations_of_integers", "Four_basic_operations_of_rational_numbers" };
        for (int i = 0; i < drills.Length; i++)
        {
            // Buttons 1 to 3 ask, in order, for the three drill scenes.
            menu.SendMessage("Button" + (i + 1) + "_Click");
            Assert.Equal(drills[i], SceneManager.requestedScene);
        }
        // Button 4 opens an address instead of loading a scene.
        menu.SendMessage("Button4_Click");
        Assert.Equal("https://mathdrill.example", Application.openedURL);
    }

    [Fact]
    public void Dropdown_sample_shows_both_values_or_the_error_at_minus_1()
    {
        List<GameObject> scene = Program.Load("DropdownSample");
        GameObject Named(string name) => scene.Find(obj => obj.name == name);
        // Load filled the sample's serialized fields with dropdowns on objects named after the
        // fields, so their values can be set directly.
        Named("dropdownWithoutPlaceholder").GetComponent<TMP_Dropdown>().value = 1;
        Named("dropdownWithPlaceholder").GetComponent<TMP_Dropdown>().value = 2;
        Named("DropdownSample").SendMessage("OnButtonClick");
        Assert.Equal("Selected values:\n1 - 2", Named("text").GetComponent<TextMeshProUGUI>().text);
        // A placeholder dropdown at -1 counts as no selection.
        Named("dropdownWithPlaceholder").GetComponent<TMP_Dropdown>().value = -1;
        Named("DropdownSample").SendMessage("OnButtonClick");
        Assert.Equal("Error: Please make a selection", Named("text").GetComponent<TextMeshProUGUI>().text);
    }

    // Each drill at a level that no other drill is set to here, so a level read under another
    // drill's key shows.
    [Theory]
    [InlineData("Four_basic_operations_of_natural_numbers", 2)]
    [InlineData("Four_basic_operations_of_integers", 3)]
    [InlineData("Four_basic_operations_of_rational_numbers", 4)]
    [InlineData("Quadratic_equation", 5)]
    public void Drill_starts_at_the_saved_level_takes_a_right_answer_and_goes_home(string scene, int level)
    {
        GameObject drill = OpenDrill(scene, level);
        string problem = Display(drill);
        // The display starts with the level that was stored before loading.
        Assert.Matches("^" + level + " Step", problem);
        Submit(drill, Answer(problem));
        // After a right answer, the answer appears at the end of the display, after "=" or a space
        // and before an optional closing "$".
        Assert.Matches("[= ]" + Answer(problem) + @"\$?$", Display(drill));
        drill.SendMessage("Home_ButtonClick");
        Assert.Equal("Learning_List", SceneManager.requestedScene);
    }

    [Fact]
    public void Number_dropdown_keeps_the_number_and_shows_an_addition_problem()
    {
        GameObject drill = OpenDrill("Quadratic_equation", 1);
        drill.SendMessage("multiply_ButtonClick");
        // The argument arrives as text and is converted to the handler's parameter type by
        // SendMessage.
        drill.SendMessage("Used_Number_Dropdown_change", "3");
        Assert.StartsWith("1 Step", Display(drill));
        Assert.Equal("+", Read(Display(drill)).Op);
    }

    [Theory]
    [MemberData(nameof(Drills))]
    public void Empty_and_wrong_answers_leave_the_problem_and_a_right_one_moves_on_3_seconds_later(string scene)
    {
        GameObject drill = OpenDrill(scene, 1);
        string problem = Display(drill);
        // The empty text and the wrong answer both leave the problem unchanged through four
        // seconds of frames.
        drill.SendMessage("InputField_Answer_Submit", "");
        Submit(drill, Answer(problem) + 1);
        Wait(drill, 4);
        Assert.Equal(problem, Display(drill));
        Submit(drill, Answer(problem));
        string solved = Display(drill);
        Assert.NotEqual(problem, solved);
        // Asking for the solution after a right answer changes nothing, and the new problem comes
        // only at 3.5 s.
        drill.SendMessage("Solution_ButtonClick");
        Wait(drill, 3);
        Assert.Equal(solved, Display(drill));
        Wait(drill, 0.5f);
        // The problem type after the first one, plus, is subtraction.
        Assert.Equal("-", Read(Display(drill)).Op);
    }

    [Theory]
    [MemberData(nameof(Drills))]
    public void Type_buttons_show_their_type_and_Next_cycles_back_to_plus(string scene)
    {
        GameObject drill = OpenDrill(scene, 1);
        string[] buttons = { "plus_ButtonClick", "subtract_ButtonClick", "multiply_ButtonClick", "divide_ButtonClick" };
        for (int i = 0; i < buttons.Length; i++)
        {
            drill.SendMessage(buttons[i]);
            Assert.Equal(Operators[i], Read(Display(drill)).Op);
            drill.SendMessage("Next_Problem_ButtonClick");
            // Next gives the following type, with divide going back to plus.
            Assert.Equal(Operators[(i + 1) % 4], Read(Display(drill)).Op);
        }
    }

    [Theory]
    [MemberData(nameof(Drills))]
    public void Five_net_right_answers_raise_the_level_and_five_net_wrong_lower_it_never_below_1(string scene)
    {
        string key = "CurrentLevel_" + scene;
        GameObject drill = OpenDrill(scene, 2);
        // One wrong answer first, so the level rises only after the sixth right answer, at a net
        // of five.
        Submit(drill, Answer(Display(drill)) + 1);
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(2, PlayerPrefs.GetInt(key, 0));
            Submit(drill, Answer(Display(drill)));
            // After each right answer, 3.5 s of frames bring the next problem.
            Wait(drill, 3.5f);
        }
        Assert.Equal(3, PlayerPrefs.GetInt(key, 0));
        Assert.Matches("^3 Step", Display(drill));
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(3, PlayerPrefs.GetInt(key, 0));
            // Wrong answers leave the problem in place, so the same problem is answered wrong five
            // times.
            Submit(drill, Answer(Display(drill)) + 1);
        }
        Wait(drill, 3.5f);
        // The level is checked only after the 3.5 s wait.
        Assert.Equal(2, PlayerPrefs.GetInt(key, 0));
        drill.SendMessage("Step_Down_ButtonClick");
        // The second step down from 2 stops at 1 and goes no lower.
        drill.SendMessage("Step_Down_ButtonClick");
        Assert.Equal(1, PlayerPrefs.GetInt(key, 0));
        Assert.Matches("^1 Step", Display(drill));
        drill.SendMessage("Step_Up_ButtonClick");
        Assert.Equal(2, PlayerPrefs.GetInt(key, 0));
    }

    [Fact]
    public void Natural_subtraction_and_division_give_whole_positive_answers()
    {
        GameObject drill = OpenDrill("Four_basic_operations_of_natural_numbers", 1);
        for (int i = 0; i < 200; i++)
        {
            // Alternates subtraction and division; every result must reduce to a positive whole
            // number.
            drill.SendMessage(i % 2 == 0 ? "subtract_ButtonClick" : "divide_ButtonClick");
            (string _, long num, long den) = Read(Display(drill));
            Assert.True(den == 1 && num > 0, Display(drill));
        }
    }

    [Fact]
    public void Integer_drill_puts_a_negative_second_operand_in_parentheses()
    {
        GameObject drill = OpenDrill("Four_basic_operations_of_integers", 1);
        int inParentheses = 0;
        for (int i = 0; i < 100; i++)
        {
            drill.SendMessage("Next_Problem_ButtonClick");
            // Read takes a second operand only as digits or as \left(-digits\right).
            Read(Display(drill));
            if (Display(drill).Contains(@"\left(-")) inParentheses++;
        }
        // At least one of the hundred problems must have a negative second operand.
        Assert.True(inParentheses > 0);
    }

    [Theory]
    [InlineData("Four_basic_operations_of_rational_numbers")]
    [InlineData("Quadratic_equation")]
    public void Fraction_drills_show_the_result_reduced_and_take_m_plus_n_or_m(string scene)
    {
        GameObject drill = OpenDrill(scene, 1);
        for (int i = 0; i < 100; i++)
        {
            drill.SendMessage("Next_Problem_ButtonClick");
            string problem = Display(drill);
            (string _, long num, long den) = Read(problem);
            string sign = num < 0 ? "-" : "";
            // Before the solution is shown, the problem gives a sign and then "m" or the n/m form,
            // matching the shape of the reduced result.
            Assert.Contains("=" + sign + (den == 1 ? "m" : @"\displaystyle \frac{n}{m}") + "$", problem);
            drill.SendMessage("Solution_ButtonClick");
            string result = den == 1 ? Math.Abs(num).ToString() : @"\displaystyle \frac{" + Math.Abs(num) + "}{" + den + "}";
            // The solution shows the reduced result, and the display ends with the number to type.
            Assert.Contains("=" + sign + result + "$", Display(drill));
            Assert.EndsWith(" " + Answer(problem), Display(drill));
        }
    }
}
