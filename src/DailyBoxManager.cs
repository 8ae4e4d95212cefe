using System;
using UnityEngine;

/// <summary>
/// Counts baskets toward the daily box. At the goal the box opens, its open time is saved and the
/// count starts again; it opens at most once a calendar day.
/// </summary>
public class DailyBoxManager : MonoBehaviour
{
    [SerializeField]
    private LoadOpenBoxCanvas _loadOpenBoxCanvas;
    [SerializeField]
    private int _goal;

    public void AddScore(int score)
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (PlayerPrefsData.GetDailyBoxOpenTime() == today)
        {
            return;
        }

        int dailyBoxScore = PlayerPrefsData.GetDailyBoxScore() + score;
        if (dailyBoxScore >= _goal)
        {
            PlayerPrefsData.SaveDailyBoxOpenTime(today);
            dailyBoxScore = 0;
            _loadOpenBoxCanvas.LoadCanvas(LoadOpenBoxCanvas.boxes.caja_diaria);
        }

        PlayerPrefsData.SaveDailyBoxScore(dailyBoxScore);
    }
}
