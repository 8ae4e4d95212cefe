using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new app session: the game's static state as a fresh start leaves it, the scenes
/// as the example host builds them, and what the stand-ins print captured.
/// </summary>
public abstract class Session : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Session()
    {
        AdController.AdsPreloaded = AdController.InterstitialShown = AdController.InterstitialLoaded = false;
        AdController.AdmobFirstBanner = AdController.AdmobFirstInsterstitial = true;
        foreach (var flag in typeof(ScoreManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) flag.SetValue(null, false);
        Console.SetOut(output);
        Scenes.Start();
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>What has been printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Runs typed commands as the host does and returns the last status line.</summary>
    protected static string Do(params string[] commands)
    {
        string status = null;
        foreach (var command in commands) status = Commands.Run(command);
        return status;
    }

    protected static void Basket(bool rim = false) => Do("tap", "wait 1", rim ? "hit Canasta" : "wait 0", "through", "wait 0.5");

    protected static T Get<T>(string name) => Scenes.Get(name).GetComponent<T>();

    protected static string Text(string name) => Get<Text>(name).text;

    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
}
