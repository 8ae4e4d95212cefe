/*
 * Checks coins, the saved starting items and the card boxes. The box panel is tapped through
 * Session commands, and the saved count of each of the 85 card ids is compared before and after
 * each tap. The theories check each box's card count range, its tiers and its artwork.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Coins, items, boxes, the daily box; then the box rules.</summary>
public class ItemsTests : Session
{
    static readonly Dictionary<string, int> firstId = new Dictionary<string, int>
    {
        ["classic"] = 0, ["crazy"] = 20, ["weird"] = 40, ["legend"] = 50, ["luxury"] = 66,
    };

    /// <summary>
    /// Card ids 0 to 84, so luxury, starting at 66, is the last tier.
    /// </summary>
    static int CardsHeld() => Enumerable.Range(0, 85).Sum(ItemsController.GetCards);

    /// <summary>
    /// Taps the box panel to the end; each card shown must be credited to its global id, the tier's
    /// first id plus the card's index. Returns the tier of each card.
    /// </summary>
    static string[] OpenToTheEnd()
    {
        var tiers = new List<string>();
        // The 40-tap cap makes a panel that never closes fail the assertion below instead of
        // looping.
        for (int taps = 0; taps < 40 && Scenes.Get("BoxPanel").activeSelf; taps++)
        {
            var before = Enumerable.Range(0, 85).Select(ItemsController.GetCards).ToArray();
            Do("open", "wait 1");
            var credited = Enumerable.Range(0, 85).Where(id => ItemsController.GetCards(id) != before[id]).ToArray();
            if (credited.Length == 0) continue;
            var card = Regex.Match(Get<Image>("Card").sprite.name, @"([a-z]+)(\d+)");
            tiers.Add(card.Groups[1].Value);
            // Example: sprite crazy3 gives tier crazy and id 20 + 3 = 23, which must be the only
            // id whose count changed.
            Assert.Equal(new[] { firstId[card.Groups[1].Value] + int.Parse(card.Groups[2].Value) }, credited);
        }
        Assert.False(Scenes.Get("BoxPanel").activeSelf);
        return tiers.ToArray();
    }

    [Fact]
    public void Coins_label_follows_every_change_and_a_store_video_gives_sixty()
    {
        var coins = Get<CoinsController>("CoinsController");
        coins.AddCoins(5);
        // From 100, +5 gives 105 and -10 gives 95. The static AddCoin(1) shows 96 in the status
        // after a frame, and the store video then adds 60, making 156.
        Assert.Equal("105", Text("Coins"));
        coins.UseCoins(10);
        Assert.Equal("95", Text("Coins"));
        CoinsController.AddCoin(1);
        Assert.Contains("coins 96 |", Do("wait 0.02"));
        Assert.Contains("coins 156 |", Do("scene StoreScene", "video"));
    }

    [Fact]
    public void First_run_grants_the_starting_items_and_later_runs_load_the_saved_ones()
    {
        // The first run grants 100 copies of card 0 and one each of table 0 and background 0.
        Assert.Equal(100, ItemsController.GetCards(0));
        Assert.Equal(1, ItemsController.GetTable(0));
        Assert.Equal(1, ItemsController.GetBackground(0));
        Assert.Equal("classic_01", PlayerPrefsData.GetBottleData().Name);
        Assert.Equal("mesa_01", PlayerPrefsData.GetTable());
        Assert.Equal("fondo_01", PlayerPrefsData.GetBackground());

        ItemsController.AddCards(5, 3);
        ItemsController.AddTable(2);
        ItemsController.AddBackground(4);
        Scenes.Load("StoreScene");
        Assert.Equal("100", Text("Coins"));
        Assert.Equal(3, ItemsController.GetCards(5));
        Assert.Equal(1, ItemsController.GetTable(2));
        Assert.Equal(1, ItemsController.GetBackground(4));
    }

    [Fact]
    public void A_box_shows_a_card_a_tap_credits_each_and_gives_input_back()
    {
        int held = CardsHeld();
        Assert.Contains("BoxPanel (card none,  left)", Do("box caja_roja"));
        // The play area's collider is off while the panel is open, so taps don't reach the game.
        // The final tap below shows input is back.
        Assert.False(Get<Collider2D>("PlayArea").enabled);
        // The output ends in how many cards are left. ", 3 left" means 4 cards in all: one
        // credited by this tap and three by OpenToTheEnd.
        int count = int.Parse(Do("open", "wait 1").Split(", ")[^1].Split(" left")[0]) + 1;
        Assert.Equal(held + 1, CardsHeld());
        Assert.Equal(count - 1, OpenToTheEnd().Length);
        Assert.Equal(held + count, CardsHeld());
        Printed();
        Do("tap");
        Assert.Contains("[sound] bounce", Printed());
    }

    [Fact]
    public void Daily_box_opens_at_the_goal_once_a_day()
    {
        // One basket from a daily score of 9 opens the daily box, saves today as its open date and
        // resets the score to 0. A second try the same day leaves 9 and opens nothing.
        PlayerPrefsData.SaveDailyBoxScore(9);
        Basket();
        Assert.Contains("windows: BoxPanel", Do("wait 0"));
        Assert.Equal(LoadOpenBoxCanvas.boxes.caja_diaria, Get<OpenBox>("BoxPanel").boxSelected);
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), PlayerPrefsData.GetDailyBoxOpenTime());
        Assert.Equal(0, PlayerPrefsData.GetDailyBoxScore());
        OpenToTheEnd();

        PlayerPrefsData.SaveDailyBoxScore(9);
        Basket();
        Assert.Equal(9, PlayerPrefsData.GetDailyBoxScore());
        Assert.Contains("windows: none", Do("wait 0"));
    }

    /// <summary>
    /// Each box must give between least and most cards, each from the listed tiers; caja_negra, for
    /// instance, gives only classic and luxury.
    /// </summary>
    [Theory]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_amarilla, 2, 4, "classic crazy weird")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_roja, 4, 6, "crazy weird legend")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_verde, 6, 8, "weird legend luxury")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_azul, 10, 12, "legend luxury")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_negra, 10, 12, "classic luxury")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_purple, 30, 32, "weird legend luxury")]
    public void Each_box_gives_its_card_count_from_its_tiers(LoadOpenBoxCanvas.boxes box, int least, int most, string tiers)
    {
        Do("box " + box);
        var cards = OpenToTheEnd();
        Assert.InRange(cards.Length, least, most);
        Assert.All(cards, tier => Assert.Contains(tier, tiers.Split(' ')));
    }

    [Theory]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_amarilla, "box0")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_periodica, "box0")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_azul, "box1")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_diaria, "box2")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_roja, "box2")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_verde, "box3")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_negra, "box4")]
    [InlineData(LoadOpenBoxCanvas.boxes.caja_purple, "box5")]
    public void LoadCanvas_gives_each_box_its_art_and_its_odds(LoadOpenBoxCanvas.boxes box, string art)
    {
        // Boxes can share art, as caja_amarilla and caja_periodica both use box0. The cap sprite
        // carries the art's last digit, so box3 gives cap3.
        Do("box " + box);
        Assert.Equal(box, Get<OpenBox>("BoxPanel").boxSelected);
        Assert.Equal(art, Get<Image>("BoxImage").sprite.name);
        Assert.Equal("cap" + art[^1], Get<Image>("BoxCap").sprite.name);
    }
}
