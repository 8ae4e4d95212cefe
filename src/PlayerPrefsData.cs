/*
 * Wraps PlayerPrefs under fixed keys for scene, rating, score, box timer, bottle, table,
 * background, coin, item and throw data. Each getter reads one key and each setter writes it. A
 * missing key reads as 0, 0f or an empty string, which are the PlayerPrefs defaults.
 */
using UnityEngine;

public static class PlayerPrefsData  {
    
    public struct BottleData
    {
        public int id;
        public string Name;
        public float BaseForce;
        public float BaseTorque;
    }
    
    /// <summary>
    /// Shared buffer that GetBottleData refills on each call; because BottleData is a struct, each
    /// caller gets its own copy.
    /// </summary>
    private static BottleData _savedBottleData;

    public static string GetPreviousScene()
    {
        return PlayerPrefs.GetString("previousScene");
    }

    public static void SavePreviousScene(string scene)
    {
        PlayerPrefs.SetString("previousScene", scene);
    }

    public static int GetRatingWindowShowed()
    {
        // Reads 0 until SaveRatingWindowShowed stores 1, and ResetRatingWindowShowed sets it back
        // to 0 so the window can show again.
        return PlayerPrefs.GetInt("ratingWindow");
    }

    public static void SaveRatingWindowShowed()
    {
        PlayerPrefs.SetInt("ratingWindow", 1);
    }

    public static void ResetRatingWindowShowed()
    {
        PlayerPrefs.SetInt("ratingWindow", 0);
    }

    public static void SaveRated()
    {
        PlayerPrefs.SetInt("rated", 1);
    }

    public static int GetRated()
    {
        return PlayerPrefs.GetInt("rated");
    }

    public static int GetBestScore()
    {
        return PlayerPrefs.GetInt("bestScore");
    }

    public static void SaveBestScore(int score)
    {
        PlayerPrefs.SetInt("bestScore", score);
    }

    public static int GetDailyBoxScore()
    {
        return PlayerPrefs.GetInt("dailyBoxScore");
    }

    public static void SaveDailyBoxScore(int score)
    {
        PlayerPrefs.SetInt("dailyBoxScore", score);
    }

    /// <summary>
    /// Box times are stored as plain strings, and their format is left to the caller.
    /// </summary>
    public static string GetDailyBoxOpenTime()
    {
        return PlayerPrefs.GetString("dailyBox");
    }

    public static void SaveDailyBoxOpenTime(string time)
    {
        PlayerPrefs.SetString("dailyBox", time);
    }

    public static string GetPeriodicBoxOpenTime()
    {
        return PlayerPrefs.GetString("periodicBox");
    }

    public static void SavePeriodicBoxOpenTime(string time)
    {
        PlayerPrefs.SetString("periodicBox", time);
    }

    /// <summary>
    /// Reads the four bottle keys that SaveBottleData writes together. Before any save, the id,
    /// force and torque read as 0 and the name reads as empty.
    /// </summary>
    public static BottleData GetBottleData()
    {
        _savedBottleData.id = PlayerPrefs.GetInt("bottleId");
        _savedBottleData.Name = PlayerPrefs.GetString("bottleName");
        _savedBottleData.BaseForce = PlayerPrefs.GetFloat("bottleForce");
        _savedBottleData.BaseTorque = PlayerPrefs.GetFloat("bottleTorque");
        return _savedBottleData;
    }

    public static void SaveBottleData(int id, string name, float force, float torque)
    {
        PlayerPrefs.SetInt("bottleId", id);
        PlayerPrefs.SetString("bottleName", name);
        PlayerPrefs.SetFloat("bottleForce", force);
        PlayerPrefs.SetFloat("bottleTorque", torque);
    }

    public static string GetTable()
    {
        return PlayerPrefs.GetString("selectedTable");
    }

    public static void SaveTable(string table)
    {
        PlayerPrefs.SetString("selectedTable", table);
    }

    public static string GetBackground()
    {
        return PlayerPrefs.GetString("selectedBackground");
    }

    public static void SaveBackground(string bg)
    {
        PlayerPrefs.SetString("selectedBackground", bg);
    }

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt("coins");
    }

    public static void SaveCoins(int coins)
    {
        PlayerPrefs.SetInt("coins", coins);
    }

    public static string GetLoadItems()
    {
        // ItemsController also writes this same "loadItems" key directly when it saves, so both
        // paths share one JSON value.
        return PlayerPrefs.GetString("loadItems");
    }

    public static void SaveLoadItems(string items)
    {
        PlayerPrefs.SetString("loadItems", items);
    }

    /// <summary>
    /// min works as a switch, not a count: 0 (the default) resets throws to 0, and any other value
    /// adds exactly one. For example, SaveThrows(5) with 3 stored gives 4.
    /// </summary>
    public static void SaveThrows(int min = 0)
    {
        if (min == 0)
        {
            PlayerPrefs.SetInt("throws", 0);
        }
        else
        {
            int actual = PlayerPrefs.GetInt("throws", 0);
            actual++;
            PlayerPrefs.SetInt("throws", actual);
        }
    }

    public static int GetThrows()
    {
        return PlayerPrefs.GetInt("throws");
    }
}
