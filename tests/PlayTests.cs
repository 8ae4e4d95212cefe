/*
 * Tests drive the game through typed commands from Session and check the returned status line, the
 * captured printout, component state and private fields. Each test starts from a fresh session at
 * score 0 with 100 coins, so the expected values are worked forward from there. Basket() makes one
 * full shot: tap, flight, an optional rim hit, the pass through the hoop and a half-second settle.
 * Printed() is called before an action so that the later check sees only that action's output.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Tap, basket, countdown, game over; then the rules they rest on.</summary>
public class PlayTests : Session
{
    /// <summary>
    /// Both properties are read anew on each access, because the hoop changes sides after baskets.
    /// </summary>
    static Rigidbody2D Ball => Get<Rigidbody2D>("Ball");
    static bool HoopOnRight => Get<BasketController>("Hoop").isOnright;

    [Fact]
    public void Tap_pushes_the_ball_toward_the_hoop_and_the_ball_wraps_at_four()
    {
        Do("tap");
        Assert.Equal(HoopOnRight, Ball.velocity.x > 0);
        Assert.True(Ball.velocity.y > 0);

        // Even edges put the ball at x 4.1 and odd edges at -4.1. The hoop flips before the third
        // edge, so each edge is tried with the hoop on each side. For example, edge 0 with the
        // hoop on the right must land at -2.75.
        for (int edge = 0; edge < 4; edge++)
        {
            if (edge == 2) Get<BasketController>("Hoop").InvertBool();
            Ball.transform.position = new Vector3(edge % 2 == 0 ? 4.1f : -4.1f, 1f, 0f);
            Do("wait 0.02");
            Assert.Equal(HoopOnRight ? -2.75f : 2.75f, Ball.transform.position.x);
        }
    }

    [Fact]
    public void Clean_basket_scores_lights_a_lamp_and_moves_the_hoop_with_its_colliders_off()
    {
        bool side = HoopOnRight;
        Printed();
        Do("tap", "wait 1");
        // One clean basket from the start gives 2 points and 2 coins (100 + 2), sends the hoop to
        // the other side and lights one lamp.
        Assert.StartsWith("GameScene | score 2 | Best: 2 | coins 102 | time 1.00 | hoop " + (side ? "left" : "right") + " | lamps 1 |", Do("through"));
        Assert.Equal("perfect0", Get<UnityEngine.UI.Image>("PerfectImage").sprite.name);
        string printed = Printed();
        foreach (var effect in new[] { "[vibration] 150 ms", "playing", "[sound] successGold", "[sound] aplausos2", "Basket: canasta" })
            Assert.Contains(effect, printed);
        Assert.False(Get<Collider2D>("Canasta").enabled);
        Do("wait 0.7");
        Assert.True(Get<Collider2D>("Canasta").enabled);
        // The comparison uses 2 decimal places, and a second basket must send the hoop back.
        Assert.Equal(side ? -2.72f : 2.72f, Scenes.Get("Hoop").transform.position.x, 2);
        Basket();
        Do("wait 0.2");
        Assert.Equal(side ? 2.72f : -2.72f, Scenes.Get("Hoop").transform.position.x, 2);
    }

    [Fact]
    public void Countdown_falls_shrinks_with_each_basket_and_ends_the_game_with_a_whistle()
    {
        // (20 - 2) / 20 = 0.90, so a fresh game starts with a 20 s limit.
        Assert.Contains("time 0.90 |", Do("wait 2"));
        Basket();
        Assert.Contains("time 0.97 |", Do("wait 0.1")); // (19 - 0.6) / 19: the limit is now 19 s
        Printed();
        // The timer runs out during the 19 s wait, but the game ends only once the ball hits the
        // floor.
        Do("wait 19", "hit Floor", "wait 0.02");
        string printed = Printed();
        Assert.Equal(4, printed.Split("[sound] finalCount").Length - 1); // at 3, 2, 1 and 0 s left
        Assert.Contains("[sound] whistle", printed);
        Assert.Contains("time 0.90 |", Do("video skip", "wait 3")); // the restart refills a 30 s limit
    }

    [Fact]
    public void Game_over_with_points_offers_the_video_that_continues_with_the_score()
    {
        Basket();
        Assert.EndsWith("windows: RewardedWindow", Do("wait 20", "hit Floor", "wait 0.02"));
        // While the window is open, a tap must not push the ball. Across one 0.02 s step, the
        // vertical speed only loses gravity: 9.81 * 0.02 = 0.1962.
        var velocity = Ball.velocity;
        Do("tap");
        Assert.Equal(velocity.y - 9.81f * 0.02f, Ball.velocity.y, 3);

        Assert.StartsWith("GameScene | score 2 | Best: 2 | coins 102 | time 1.00 |", Do("video", "wait 0.02"));
        Assert.EndsWith("windows: none", Do("tap"));

        // Reloading the scene must keep the best score of 2.
        Scenes.Load("GameScene");
        Assert.Equal("Best: 2", Text("Best"));
    }

    [Fact]
    public void Play_time_limit_steps_down_to_three_seconds_and_refills_stay_under_it()
    {
        var game = Get<GameController>("PlayArea");
        // Starting from 20 s, ten one-second steps reach 10. Later steps take 0.5 s each, and the
        // limit stops at 3.
        for (int i = 0; i < 10; i++) game.DecreasePlayTime();
        Assert.Equal(10f, Field<float>(game, "playTime"));
        game.DecreasePlayTime();
        Assert.Equal(9.5f, Field<float>(game, "playTime"));
        for (int i = 0; i < 200; i++) game.DecreasePlayTime();
        Assert.Equal(3f, Field<float>(game, "playTime"));

        // A refill larger than the limit is clamped to the limit.
        game.AddPlayTime(30);
        Assert.Equal(3f, Field<float>(game, "currentPlaytime"));
    }

    [Fact]
    public void Game_ends_only_with_time_out_and_the_ball_on_the_floor_and_time_out_refuses_taps()
    {
        Printed();
        // 21 s outlasts the 20 s limit, yet no whistle sounds while the ball stays off the floor.
        Do("tap", "wait 21");
        Assert.DoesNotContain("whistle", Printed());
        Do("tap");
        Assert.DoesNotContain("bounce", Printed());
        Do("hit Floor", "wait 0.02");
        Assert.Contains("[sound] whistle", Printed());
    }

    [Fact]
    public void Taps_are_ignored_for_0_3_s_after_a_basket_and_while_a_panel_is_open()
    {
        // This tap comes straight after the pass through the hoop, so it is ignored and the ball
        // keeps falling.
        Do("tap", "wait 1", "through", "tap");
        Assert.True(Ball.velocity.y < 0);
        Do("wait 0.3", "tap");
        Assert.True(Ball.velocity.y > 0);

        Do("box caja_amarilla", "wait 1");
        Assert.StartsWith("(nothing there to tap)", Do("tap"));
        // The collider is turned back on to show that the open panel blocks taps by itself.
        Get<Collider2D>("PlayArea").enabled = true;
        Do("tap");
        Assert.True(Ball.velocity.y < 0);
    }

    [Fact]
    public void Clean_streak_climbs_the_coin_ladder_and_caps_points_at_twenty()
    {
        int[] coins = { 2, 5, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
        int score = 0, total = 100;
        for (int streak = 1; streak <= 11; streak++)
        {
            Basket();
            // Points double the streak up to 10, so from the tenth basket on each basket adds 20.
            score += Math.Min(streak, 10) * 2;
            total += coins[streak - 1];
            Assert.Equal(score.ToString(), Text("Score"));
            Assert.Equal(total.ToString(), Text("Coins"));
        }
        Assert.Contains("lamps 11", Do("wait 0"));
    }

    [Fact]
    public void Rim_touch_scores_one_and_resets_the_streak_and_an_upward_pass_scores_nothing()
    {
        Basket();
        Basket(rim: true);
        // A clean basket scores 2 and a rim basket scores 1, giving 3 points and 103 coins.
        Assert.StartsWith("GameScene | score 3 | Best: 3 | coins 103 |", Do("wait 0"));
        Assert.Contains("lamps 0", Do("wait 0"));
        // The streak has restarted, so this basket scores 2 again.
        Basket();
        Assert.StartsWith("GameScene | score 5 | Best: 5 | coins 105 |", Do("wait 0"));

        // At 0.1 s after the tap the ball is still rising, so passing through the hoop adds
        // nothing.
        Assert.Contains("score 5 |", Do("tap", "wait 0.1", "through"));
    }

    [Fact]
    public void Video_closed_early_and_game_over_without_points_restart_at_zero()
    {
        Basket();
        Do("wait 20", "hit Floor", "wait 0.02");
        Assert.StartsWith("GameScene | score 0 | Best: 2 |", Do("video skip", "wait 0.02"));

        Printed();
        // With a score of 0, game over goes straight to the whistle and no video is offered.
        Assert.DoesNotContain("RewardedWindow", Do("wait 30"));
        Assert.Contains("[sound] whistle", Printed());
    }
}
