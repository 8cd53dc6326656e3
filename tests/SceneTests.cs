using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps its state in statics, as in the engine, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh first run of the example's scene, with the main menu showing.
/// </summary>
public abstract class SceneTests
{
    protected SceneTests()
    {
        PlayerPrefs.DeleteAll();
        Reload();
    }

    // Starts the game again on what PlayerPrefs holds.
    protected static void Reload()
    {
        FishTankUI.skinBeingPreviewed = -1;
        GameController.currentState = GameStates.Menu;
        Scene.Build();
        Frames(2);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    protected static T Get<T>() where T : Component => (T)Object.FindObjectsOfType(typeof(T), true).First(o => o.GetType() == typeof(T));

    // The first object with the first name, then its children by name: "MainMenu/Btn Play".
    protected static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        Transform t = Object.FindObjectsOfType(typeof(GameObject), true).Cast<GameObject>().First(o => o.name == names[0]).transform;
        foreach (string name in names.Skip(1)) t = t.Find(name);
        return t.gameObject;
    }

    protected static bool Active(string path) => Find(path).activeInHierarchy;

    protected static string TextOf(string path) => Find(path).GetComponent<Text>().text;

    protected static bool Interactable(string path) => Find(path).GetComponent<Button>().interactable;

    protected static int Coins => Inventory.Currencies.Get(Inventory.CurrencyTypes.Coins);

    // What the game printed (logs, sounds, services) while the action ran.
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static void StartRound()
    {
        Get<MainMenu>().StartGame();
        Get<IntroSequence>().EnterGame();
        Frames(1);
    }

    protected static void ClosePopup() => Object.FindObjectsOfType(typeof(PopupMessageBase), false).Cast<PopupMessageBase>().Single().Close();
}
