using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh at its first scene for each test and drives it as a player would.</summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Console.SetOut(output);
        Host.Boot();
        Engine.Frame();
    }

    protected static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>Loads the scene and runs the frame that starts it.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>GamePlay after the cut scene was seen, with the objective closed.</summary>
    protected static void Level(int level = 0)
    {
        PlayerPrefs.SetInt("SelectedLevelNum", level);
        PlayerPrefs.SetInt("CutScene", 1);
        Load("GamePlay");
        Play("tap gameplaycontroller.CloseObjective");
    }

    protected int Printed(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static int Coins => PlayerPrefs.GetInt("Coinss");
    protected static GameObject Obj(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    protected static bool Shown(string name) => Obj(name)?.activeInHierarchy == true;
    protected static string Label(string name) => Obj(name).GetComponent<Text>().text;
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static bool[] Shown(params string[] names) => names.Select(Shown).ToArray();
}
