/*
 * Checks the fade overlay, the effects around a basket (camera shake, background flash, net
 * animations, spotlight) and the saved throws counter. Play is driven with Session commands, and
 * components are read by object name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The fade overlay, the effects, the saved settings.</summary>
public class EffectsTests : Session
{
    [Fact]
    public void Fade_overlay_fades_out_at_start_and_reports_a_fade_in()
    {
        var fade = Get<FadeImage>("FadeImage");
        Do("wait 0.3");
        // After 0.3 s the fade-out is done and the overlay object is switched off.
        Assert.False(Scenes.Get("FadeImage").activeSelf);
        fade.StarFadingIn();
        Assert.False(fade.IsFaded());
        Do("wait 0.3");
        Assert.True(fade.IsFaded());
        fade.setLoadText("Loading");
        Assert.Equal("Loading", Text("LoadText"));
    }

    [Fact]
    public void Shake_flash_spotlight_and_net_follow_the_basket()
    {
        var camera = Scenes.Get("Camera").transform;
        var start = camera.position;
        var spotlight = Scenes.Get("Spotlight").transform;
        Do("tap", "wait 1", "through");
        Assert.NotEqual(start, camera.position);
        var colors = new HashSet<Color>();
        for (int frame = 0; frame < 10; frame++)
        {
            Do("wait 0.02");
            colors.Add(Get<SpriteRenderer>("Background").color);
        }
        Assert.True(colors.Count > 1);
        var net = Get<NetController>("Basket");
        // A golpe asked for right after the canasta animation prints nothing. After 0.5 s, a hit
        // on the basket plays it and the camera is back at its start.
        net.PlayCanasta();
        Printed();
        net.PlayGolpe();
        Assert.DoesNotContain("golpe", Printed());
        Do("wait 0.5", "hit Basket");
        Assert.Contains("[animation] Basket: golpe", Printed());
        Assert.Equal(start, camera.position);

        var flash = Get<SpriteRenderer>("Background").color;
        Do("wait 1");
        Assert.Equal(flash, Get<SpriteRenderer>("Background").color);
        var toBall = (Scenes.Get("Ball").transform.position - spotlight.position).normalized;
        // The spotlight's forward axis must point at the ball to within 0.05.
        Assert.InRange((spotlight.rotation * Vector3.forward - toBall).magnitude, 0f, 0.05f);
    }

    [Fact]
    public void Throws_counter_clears_on_zero_and_adds_one_for_any_other_value()
    {
        // Starting from 0, the 5 and the -2 each add one, giving 2. The call with no argument
        // clears the count to 0.
        PlayerPrefsData.SaveThrows(5);
        PlayerPrefsData.SaveThrows(-2);
        Assert.Equal(2, PlayerPrefsData.GetThrows());
        PlayerPrefsData.SaveThrows();
        Assert.Equal(0, PlayerPrefsData.GetThrows());
    }
}
