using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the user's part from typed commands, through the stand-in engine's host-side calls: a
/// tap on the play area, collisions and triggers, and the buttons of the windows shown.
/// </summary>
public static class Commands
{
    public const string Usage = "usage: tap | wait S | hit Canasta|Agarre|Basket|Floor | through | video [skip] | "
        + "box NAME | open | rate | norate | scene MenuScene|GameScene|StoreScene | nofill admob|facebook | quit";

    static readonly string[] hittable = { "Canasta", "Agarre", "Basket", "Floor" };

    /// <summary>Carries out one command and returns what to print: the status line, or the usage line.</summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words.Length > 2) return Usage;
        string arg = words.Length > 1 ? words[1] : null;
        bool? reached = (words[0], arg) switch
        {
            ("tap", null) => Host.Click(Scenes.Get("PlayArea")),
            ("wait", _) when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) && s >= 0 => Wait(s),
            ("hit", _) when hittable.Contains(arg) => Host.Collide(Scenes.Get("Ball"), Scenes.Get(arg)),
            ("through", null) => Host.Trigger(Scenes.Get("Ball"), Scenes.Get("HoopTrigger")),
            ("video", null or "skip") => Video(arg == "skip"),
            ("box", _) when Enum.GetNames(typeof(LoadOpenBoxCanvas.boxes)).Contains(arg) => Box(Enum.Parse<LoadOpenBoxCanvas.boxes>(arg)),
            ("open", null) => Button("BoxPanel", go => go.GetComponent<OpenBox>().Open()),
            ("rate", null) => Button("RatingWindow", go => go.GetComponent<Rate>().callURL()),
            ("norate", null) => Button("RatingWindow", go => go.GetComponent<Rate>().no()),
            ("scene", _) when Scenes.Names.Contains(arg) => Load(arg),
            ("nofill", "admob") => GoogleMobileAds.Api.AdNetwork.NoFill = !GoogleMobileAds.Api.AdNetwork.NoFill,
            ("nofill", "facebook") => AudienceNetwork.AdNetwork.NoFill = !AudienceNetwork.AdNetwork.NoFill,
            _ => null,
        };
        if (reached == null) return Usage;
        if (words[0] != "wait" && words[0] != "scene") Host.RunFrames(1);
        string note = reached.Value || words[0] == "nofill" ? "" : "(nothing there to " + words[0] + ") ";
        return note + Status();
    }

    static bool Wait(float seconds)
    {
        Host.Wait(seconds);
        return true;
    }

    static bool Load(string scene)
    {
        Scenes.Load(scene);
        return true;
    }

    /// <summary>A window's button: it works only while its window is shown.</summary>
    static bool Button(string window, Action<GameObject> press)
    {
        var go = Scenes.Get(window);
        if (go == null || !go.activeInHierarchy) return false;
        press(go);
        return true;
    }

    /// <summary>The rewarded window's button in the game, the free-coins button in the store.</summary>
    static bool Video(bool closeEarly)
    {
        GoogleMobileAds.Api.AdNetwork.ViewerClosesEarly = closeEarly;
        if (SceneManager.GetActiveScene().name == "StoreScene")
        {
            AdsManager.Instance.ShowRewardBasedVideo();
            return true;
        }
        return Button("RewardedWindow", go => AdsManager.Instance.ShowRewardBasedVideo());
    }

    /// <summary>A bought box opened, as the store does.</summary>
    static bool Box(LoadOpenBoxCanvas.boxes box)
    {
        var canvas = Scenes.Get("BoxCanvas");
        canvas?.GetComponent<LoadOpenBoxCanvas>().LoadCanvas(box);
        return canvas != null;
    }

    static string Text(string name) => Scenes.Get(name)?.GetComponent<Text>().text;

    /// <summary>Score, best, coins, time bar, hoop side, lit lamps and the windows shown, as far as the scene has them.</summary>
    public static string Status()
    {
        var parts = new System.Collections.Generic.List<string> { SceneManager.GetActiveScene().name };
        foreach (var (label, name) in new[] { ("score ", "Score"), ("", "Best"), ("coins ", "Coins") })
        {
            string text = Text(name);
            if (text != null) parts.Add(label + text);
        }
        var bar = Scenes.Get("TimeBar");
        if (bar) parts.Add("time " + bar.GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        var hoop = Scenes.Get("Hoop");
        if (hoop) parts.Add("hoop " + (hoop.GetComponent<BasketController>().isOnright ? "right" : "left"));
        if (Scenes.Get("Lamp0")) parts.Add("lamps " + Enumerable.Range(0, 11).Count(i => Scenes.Get("Lamp" + i).GetComponent<Light>().enabled));
        var shown = new[] { "FadeImage", "RewardedWindow", "RatingWindow", "BoxPanel" }.Where(w => Scenes.Get(w)?.activeInHierarchy == true).ToList();
        if (shown.Contains("BoxPanel"))
        {
            var card = Scenes.Get("Card").GetComponent<Image>().sprite;
            shown[shown.IndexOf("BoxPanel")] = "BoxPanel (card " + (card?.name ?? "none") + ", " + Text("Counter") + " left)";
        }
        parts.Add("windows: " + (shown.Any() ? string.Join(", ", shown) : "none"));
        return string.Join(" | ", parts);
    }
}
