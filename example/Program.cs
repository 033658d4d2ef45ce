// The start: it does the engine's part for the scripts of src/ with the stand-ins of stubs/. It
// holds the scenes as a table of scripts, runs the frame loop in real time, turns each typed line
// into a UI event and prints what the displays show.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using TexDrawLib;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Scene name to the scripts it holds, and whether it has the answer field. The first scene is
    /// started when no name is given.
    /// </summary>
    public static readonly Dictionary<string, (Type[] Scripts, bool AnswerField)> Scenes = new Dictionary<string, (Type[], bool)>
    {
        ["Splash"] = (new[] { typeof(MySceneManager), typeof(Text1) }, false),
        ["Front1"] = (new[] { typeof(Game_title), typeof(MySceneManager1) }, false),
        ["Learning_List"] = (new[] { typeof(MySceneManager_Learning_List) }, false),
        ["Four_basic_operations_of_natural_numbers"] = (new[] { typeof(Text1_Four_basic_operations_of_natural_numbers) }, true),
        ["Four_basic_operations_of_integers"] = (new[] { typeof(Text1_Four_basic_operations_of_integers) }, true),
        ["Four_basic_operations_of_rational_numbers"] = (new[] { typeof(Text1_Four_basic_operations_of_rational_numbers) }, true),
        ["Quadratic_equation"] = (new[] { typeof(Text1_Quadratic_equation) }, true),
        ["DropdownSample"] = (new[] { typeof(DropdownSample) }, false),
    };

    /// <summary>
    /// Makes the objects of a scene and starts them: each script on its own GameObject with a
    /// TEXDraw, its serialized fields filled with new components on objects of the field's name,
    /// and the answer field where the scene has one.
    /// </summary>
    public static List<GameObject> Load(string sceneName)
    {
        List<GameObject> objects = new List<GameObject>();
        foreach (Type type in Scenes[sceneName].Scripts)
        {
            GameObject obj = new GameObject(type.Name);
            obj.AddComponent<TEXDraw>();
            MonoBehaviour script = obj.AddComponent(type);
            objects.Add(obj);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetCustomAttribute<SerializeField>() == null) continue;
                GameObject wired = new GameObject(field.Name);
                field.SetValue(script, wired.AddComponent(field.FieldType));
                objects.Add(wired);
            }
        }
        if (Scenes[sceneName].AnswerField) objects.Add(new GameObject("InputField_Answer") { tag = "InputField_Answer" });
        Send(objects, "Start");
        return objects;
    }

    /// <summary>
    /// Sends a message to every object of the scene. An exception from a script is printed and the
    /// game goes on, as Unity logs it.
    /// </summary>
    static void Send(List<GameObject> objects, string methodName, object value = null)
    {
        foreach (GameObject obj in objects)
        {
            try
            {
                obj.SendMessage(methodName, value);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// A typed line, one a frame: "FIELD VALUE" sets a dropdown's value, "METHOD [ARGUMENT]" calls
    /// that public method of the scene's scripts; with no argument it hands on the empty text.
    /// </summary>
    static void Event(string sceneName, List<GameObject> objects, string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        TMP_Dropdown dropdown = objects.Find(obj => obj.name == words[0])?.GetComponent<TMP_Dropdown>();
        if (dropdown != null && int.TryParse(argument, out int value)) dropdown.value = value;
        else if (Array.Exists(Scenes[sceneName].Scripts, type => type.GetMethod(words[0]) != null)) Send(objects, words[0], argument);
        else Console.WriteLine("Nothing in " + sceneName + " takes: " + line);
    }

    /// <summary>
    /// Prints each display (TEXDraw, TextMeshProUGUI) whose text changed since it was last shown.
    /// </summary>
    static void Show(List<GameObject> objects, Dictionary<GameObject, string> shown)
    {
        foreach (GameObject obj in objects)
        {
            string text = obj.GetComponent<TEXDraw>()?.text ?? obj.GetComponent<TextMeshProUGUI>()?.text;
            if (text == null || shown.GetValueOrDefault(obj) == text) continue;
            shown[obj] = text;
            Console.WriteLine("[" + obj.name + "] " + text);
        }
    }

    public static int Main(string[] args)
    {
        string sceneName = args.Length > 0 ? args[0] : "Splash";
        if (!Scenes.ContainsKey(sceneName))
        {
            Console.WriteLine("No scene " + sceneName + "; the scenes are: " + string.Join(", ", Scenes.Keys));
            return 1;
        }
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
        string loading = sceneName;
        List<GameObject> objects = new List<GameObject>();
        Stopwatch clock = Stopwatch.StartNew();
        while (!lines.IsCompleted)
        {
            if (loading != null)
            {
                objects.ForEach(GameObject.Destroy);
                shown.Clear();
                sceneName = loading;
                Console.WriteLine("== scene " + sceneName);
                objects = Load(sceneName);
                Show(objects, shown);
            }
            Thread.Sleep(20);
            Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            if (lines.TryTake(out string line)) Event(sceneName, objects, line);
            Send(objects, "Update");
            Show(objects, shown);
            if (Application.openedURL != null) Console.WriteLine("URL opened (no browser here): " + Application.openedURL);
            Application.openedURL = null;
            loading = SceneManager.requestedScene;
            SceneManager.requestedScene = null;
            if (loading != null && !Scenes.ContainsKey(loading))
            {
                Console.WriteLine("No scene " + loading);
                loading = null;
            }
        }
        return 0;
    }
}
