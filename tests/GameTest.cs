using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install: new saved data, the game's shared values cleared, the
/// example's scenes registered, and the printed lines captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Restart();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        AppLovin.ready = Vungle.ready = Billing.answerPaid = false;
        GameControl.FlyinControlOn = false;
        Host.SetAxis("Vertical", 0);
        Host.Out = output;
        Scenes.Register();
    }

    public void Dispose() => File.Delete(prefsFile);

    /// <summary>The game starts again: the shared values are cleared, the saved data stays.</summary>
    protected static void Restart()
    {
        foreach (FieldInfo f in typeof(GlobalConstant).GetFields(BindingFlags.Public | BindingFlags.Static))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
    }

    protected string Output => output.ToString();

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>
    /// GamePlay reached through the menus in the given mode, up to its first frame. Missions past the
    /// first are locked until the unlock purchase is paid, so the test has the store answer paid.
    /// </summary>
    protected static void Mission(int level, string mode = "Challange")
    {
        Load("MainMenu");
        Run("click MainMenu BtnClick PlayPrevious", "click CharacterSelection SelectBtn", "click VehicleSelection SelectBtn",
            "click ModeSelection ModeBtnClick " + mode);
        if (mode == "Challange")
        {
            Billing.answerPaid = level > 0;
            if (level > 0) Run("click ChallengeSelection InAppUnlockAllMissionBtn");
            Run("click ChallengeSelection levelBtnClick " + level, "click ChallengeSelection btnStart");
        }
        for (int i = 0; i < 100 && Host.SceneName != "GamePlay"; i++) Host.Frame();
        Host.Frame();
    }

    protected static GameObject Find(string name) => Host.FindAny(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static bool Active(string name) => Find(name).activeInHierarchy;
    protected static Data Data => Data.Instance;
}
