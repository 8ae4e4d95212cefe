/*
 * Keeps the current score and the best score on screen, pays coins for each scored shot and
 * handles the end of a run. AddScore updates the score, the daily-box progress and the best score,
 * then shows a coin reward that floats up. ResetScore either restarts at once or, when there are
 * points on the board, opens the rewarded window and waits. The static RewardVideo and CloseVideo
 * only set flags; Update then applies them by calling SetScoreToZero, which continues the game if
 * a reward was earned and restarts it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    [SerializeField]
    private Text _scoreText;
    [SerializeField]
    private Text _bestScoreText;
    [SerializeField]
    private DailyBoxManager _dailyBoxManager;
    [SerializeField]
    private GameObject _ratingWindow;
    [SerializeField]
    private GameObject _rewardedWindow;
    [SerializeField]
    private Image _rewardImage;
    [SerializeField]
    private Sprite _1coins;
    [SerializeField]
    private Sprite _2coins;
    [SerializeField]
    private Sprite _5coins;
    [SerializeField]
    private Sprite _10coins;
    private Vector3 _rewardInitialPos;
    [SerializeField]
    private CoinsController _coinsController;
    [SerializeField]
    private BallController ball;
    [SerializeField]
    private GameController gameController;

    private int _currentScore;
    /// <summary>
    /// Static so that the static video callbacks can reach them; they stay set across scene loads
    /// until they are cleared here.
    /// </summary>
    private static bool _bRewarded = false;
    private static bool _bReseting = false;
    private static bool _bVideoClosed = false;


    private void Awake()
    {
        _bestScoreText.text = "Best: " + PlayerPrefsData.GetBestScore();
        _scoreText.text = "0";
        _rewardInitialPos = _rewardImage.transform.position;
    }

    private void Update()
    {
        // Acts only when a reset is pending and the video has closed. A video closed with no reset
        // pending leaves its flag set for the next reset.
        if (_bReseting && _bVideoClosed)
        {
            SetScoreToZero();
            _bReseting = false;
            _bVideoClosed = false;
            _rewardedWindow.SetActive(false);
            ball.BoxPanelOpen(false);
        }
    }

    public void AddScore(bool perfectShot, int perfectCount, int qty = 1)
    {        
        // Daily-box progress grows by 1 per call, whatever qty is.
        _dailyBoxManager.AddScore(1);
        _currentScore += qty;
        _scoreText.text = _currentScore.ToString();
        LeanTween.scale(_scoreText.rectTransform, Vector3.one * 2, .25f).setEaseOutBounce().setOnComplete(() => {
            LeanTween.scale(_scoreText.rectTransform, Vector3.one, 0.25f);
        });
        // The best score is saved as soon as it is passed, not at the end of the run.
        if (_currentScore > (PlayerPrefsData.GetBestScore()))
        {
            _bestScoreText.text = "Best: " + _currentScore;
            PlayerPrefsData.SaveBestScore(_currentScore);
            LeanTween.scale(_bestScoreText.rectTransform, Vector3.one * 1.2f, .25f).setEaseOutBounce().setOnComplete(() => {
                LeanTween.scale(_bestScoreText.rectTransform, Vector3.one, 0.25f);
            });
        }
        // Cancels an earlier float-up that has not finished and snaps the reward image back to its
        // start, so the old tween neither leaves it out of place nor hides the new reward.
        LeanTween.cancel(_rewardImage.gameObject);
        ResetRewardPosition();
        ShowReward(perfectShot, perfectCount);
    }

    private void ShowReward(bool perfectShot, int perfectCount)
    {
        // Coins follow the streak: a normal shot gives 1, a perfect shot with count 1 gives 2,
        // count 2 gives 5, and any other count, including 0 or 3 and above, gives 10.
        if (!perfectShot)
        {
            _rewardImage.sprite = _1coins;
            _coinsController.AddCoins(1);
        }
        else if (perfectCount == 1)
        {
            _rewardImage.sprite = _2coins;
            _coinsController.AddCoins(2);
        }
        else if (perfectCount == 2)
        {
            _rewardImage.sprite = _5coins;
            _coinsController.AddCoins(5);
        }
        else
        {
            _rewardImage.sprite = _10coins;
            _coinsController.AddCoins(10);
        }
        LeanTween.scale(_rewardImage.rectTransform, Vector3.one, .5f);
        // The image moves to local y 100 over 3 seconds, then snaps back to its start at scale
        // zero and stays hidden until the next reward.
        LeanTween.moveLocalY(_rewardImage.gameObject, 100, 3).setOnComplete(ResetRewardPosition);
    }

    private void ResetRewardPosition()
    {
        _rewardImage.transform.position = _rewardInitialPos;
        _rewardImage.rectTransform.localScale = Vector3.zero;
    }

    public void ResetScore()
    {
        // A zero score skips the rewarded offer and restarts at once.
        if (_currentScore > 0)
        {
            _bReseting = true;
            _rewardedWindow.SetActive(true);
            ball.BoxPanelOpen(true);
        }
        else
        {
            SetScoreToZero();
        }
    }

    public void SetScoreToZero()
    {
        // A rewarded video continues the run and keeps the score. The flag is cleared so that the
        // next reset restarts normally.
        if (_bRewarded)
        {
            _bRewarded = false;
            gameController.ContinueGame();
            return;
        }
        else
        {
            gameController.RestartGame();
            _currentScore = 0;
            _scoreText.text = _currentScore.ToString();
            // The rating window shows once a session at a restart, and never once the game is rated.
            if (PlayerPrefsData.GetRatingWindowShowed() == 0 && PlayerPrefsData.GetRated() == 0)
            {
                _ratingWindow.SetActive(true);
                PlayerPrefsData.SaveRatingWindowShowed();
            }
        }
    }

    public static void RewardVideo()
    {
        _bRewarded = true;
    }

    public static void CloseVideo()
    {
        _bVideoClosed = true;
    }
}
