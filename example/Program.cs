// The host example: does the Unity player's part for the game's scripts. It loads the Opening, then
// runs one command a line from standard input until "quit" or the end of the input (see the README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float Step = 1f / 60f;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Opening");
        Run(() => EngineLoop.Frame(0f));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(() => Command(line));
    }

    static void Run(Action action)
    {
        try { action(); }
        catch (Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public static void Command(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        switch (word[0])
        {
            case "wait": Wait(Number(word[1])); break;
            case "tap": Tap(Number(word[1]), Number(word[2])); break;
            case "click": Click(word[1]); break;
            case "swipe": Swipe(word[1], Number(word[2]), Number(word[3])); break;
            case "key": Key(Enum.Parse<KeyCode>(word[1])); break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("Unknown command: " + line); break;
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Frames of 1/60 s for that many seconds.</summary>
    public static void Wait(float seconds)
    {
        for (int i = Mathf.RoundToInt(seconds / Step); i > 0; i--) EngineLoop.Frame(Step);
    }

    /// <summary>The mouse button goes down at that screen point for one frame.</summary>
    public static void Tap(float x, float y)
    {
        Input.SetMouse(new Vector3(x, y, 0f), true);
        EngineLoop.Frame(Step);
    }

    /// <summary>The active object of that name: its Button when it is interactable, else its pointer click handlers.</summary>
    public static void Click(string name)
    {
        GameObject target = Find(name);
        Button button = target.GetComponent<Button>();
        if (button != null && button.isActiveAndEnabled && button.interactable) button.onClick.Invoke();
        else foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>().Where(Enabled)) handler.OnPointerClick(Pointer());
        EngineLoop.Frame(Step);
    }

    /// <summary>Pointer down on that object with the mouse at x1, then pointer up at x2.</summary>
    public static void Swipe(string name, float x1, float x2)
    {
        GameObject target = Find(name);
        Input.SetMouse(new Vector3(x1, Screen.height / 2f, 0f), false);
        foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>().Where(Enabled)) handler.OnPointerDown(Pointer());
        EngineLoop.Frame(Step);
        Input.SetMouse(new Vector3(x2, Screen.height / 2f, 0f), false);
        foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>().Where(Enabled)) handler.OnPointerUp(Pointer());
        EngineLoop.Frame(Step);
    }

    /// <summary>That key held for one frame.</summary>
    public static void Key(KeyCode key)
    {
        Input.HoldKey(key);
        EngineLoop.Frame(Step);
    }

    /// <summary>The active scene, each active Text as "name: text", and what click can take.</summary>
    public static string Show()
    {
        var shown = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            shown.Append(text.name + ": " + text.text + "\n");
        var clickable = UnityEngine.Object.FindObjectsOfType<Behaviour>().Where(b => b.enabled && (b is Button button ? button.interactable : b is IPointerClickHandler));
        return shown.Append("click: " + string.Join(" ", clickable.Select(b => b.name).Distinct()) + "\n").ToString();
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No active object named " + name);

    static bool Enabled(object handler) => ((Behaviour)handler).isActiveAndEnabled;

    static PointerEventData Pointer() => new PointerEventData(EventSystem.current) { position = Input.mousePosition };
}
