using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean world and plays as the host example does.</summary>
static class Game
{
    static Game() => Scenes.Register();

    public static PlayerInfo_Manager Player => PlayerInfo_Manager.PlayerInfo;

    public static PlayManager Play => Manager_PlayScene.Manager.Play_Manager;

    /// <summary>Fresh PlayerPrefs and stand-ins, then the Opening as the player starts it.</summary>
    public static void Start()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        FB.Reset();
        Advertisement.Ready = true;
        Advertisement.Outcome = ShowResult.Finished;
        UnityEngine.Random.InitState(7);
        Restart();
    }

    /// <summary>The app closed and opened again: a new world on the same PlayerPrefs.</summary>
    public static void Restart()
    {
        EngineLoop.Reset();
        Screen.SetResolution(1334, 750, true);
        SceneManager.LoadScene("Opening");
        EngineLoop.Frame(0f);
    }

    /// <summary>The main menu, skipping the story, with these item counts saved.</summary>
    public static void ToMain(params int[] items)
    {
        Start();
        if (items.Length > 0) Player.SaveItemNumber(items);
        SkipStory();
    }

    public static void SkipStory()
    {
        Host.Click("Skip");
        WaitFor(() => Scene == "MainScene", 5f);
        Host.Wait(1.5f);
    }

    /// <summary>A round with the picks made on the item page.</summary>
    public static void ToPlay(int[] items, params int[] picks)
    {
        ToMain(items);
        Pick(picks);
    }

    /// <summary>From the main menu, the item page's picks confirmed into a round.</summary>
    public static void Pick(params int[] picks)
    {
        Host.Click("Play");
        Host.Wait(1.5f);
        foreach (int pick in picks) Host.Click("Item" + pick);
        Host.Click("ItemConfirm");
        Host.Wait(1f);
    }

    public static void ToPlay() => ToPlay(new int[6]);

    /// <summary>Frames until the condition holds, at most the given seconds.</summary>
    public static void WaitFor(Func<bool> condition, float seconds = 70f)
    {
        for (float t = 0f; !condition(); t += Host.Step)
        {
            Assert.True(t < seconds, "timed out");
            EngineLoop.Frame(Host.Step);
        }
    }

    /// <summary>Pops the first waiting ball with its own colour.</summary>
    public static void PopNext() => Host.Click("Ball" + Play.SaveBalls_List[0].TypeNum);

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Find<Text>(name).text;

    public static bool Active(string name) => GameObject.Find(name) != null;

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>What the action writes to the console, errors included.</summary>
    public static string Log(Action action)
    {
        TextWriter output = Console.Out, error = Console.Error;
        var log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try { action(); }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return log.ToString();
    }
}
