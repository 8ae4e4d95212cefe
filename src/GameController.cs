/*
 * Runs the countdown: the timer drains each physics step and is shown as an image fill, clicks on
 * this object push the ball while time remains, and the game ends only once time is out and the
 * ball has touched the floor. Each basket shortens the full time limit and refills the timer up to
 * it. Below 3 s a final-count sound repeats each second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    [SerializeField] private BallController ball;
    [SerializeField] private ScoreManager _scoreManager;
    [SerializeField] private Image timeImage;

    private float currentPlaytime;
    private bool playing;
    private bool coroutinePlaying;


    private float playTime = 20f;

    private void Awake()
    {
        playing = true;
        currentPlaytime = playTime;
    }

    private void FixedUpdate()
    {
        currentPlaytime -= Time.fixedDeltaTime;
        timeImage.fillAmount = currentPlaytime / playTime;

        if (currentPlaytime > 3)
        {
            StopAllCoroutines();
            coroutinePlaying = false;
        }

        // Above 3 s any running count is stopped; under 3 s one coroutine runs, restarting itself
        // each second.
        if (currentPlaytime < 3 && !coroutinePlaying)
            StartCoroutine(PlayFinalcount());

        if (currentPlaytime <= 0f && ball.hitFloor && playing)
        {
            FinishGame();
        }
    }

    public void AddPlayTime(float time)
    {
        currentPlaytime += time;
        // Capping at playTime means BallController's AddPlayTime(30) simply refills to the current
        // limit.
        currentPlaytime = Mathf.Min(playTime, currentPlaytime);
    }

    void OnMouseDown()
    {
        if (!playing) return;
        if (currentPlaytime <= 0)
            return;
        ball.AddForce();
    }

    void FinishGame()
    {
        SoundsManager.Instance.PlayWhistle();
        playing = false;
        _scoreManager.ResetScore();
    }

    public void RestartGame()
    {
        // Restarts use a 30 s limit, unlike the 20 s set in Awake.
        playTime = 30f;
        currentPlaytime = playTime;
        ball.ResetPosition();
        playing = true;
        coroutinePlaying = false;
    }

    public void ContinueGame()
    {
        currentPlaytime = playTime;
        playing = true;
    }

    public void DecreasePlayTime()
    {
        // Steps shrink as the limit falls, with a floor of 3: 20 drops to 19, 9 to 8.5, 4 to 3.98.
        if (playTime > 10f)
        {
            playTime -= 1;
        }
        else if (playTime > 8f)
        {
            playTime -= 0.5f;
        }
        else if (playTime > 6f)
        {
            playTime -= 0.25f;
        }
        else if (playTime > 5f)
        {
            playTime -= 0.1f;
        }
        else if (playTime > 4f)
        {
            playTime -= 0.05f;
        }
        else
        {
            playTime -= 0.02f;
        }

        playTime = Mathf.Max(playTime, 3f);
    }

    private IEnumerator PlayFinalcount()
    {
        coroutinePlaying = true;
        SoundsManager.Instance.PlayFinalCount();

        yield return new WaitForSeconds(1f);

        if (currentPlaytime < 3 && playing)
            StartCoroutine(PlayFinalcount());
    }
}
