/*
 * Runs the box-opening sequence, with each tap calling Open. On the first tap Open picks the odds
 * and a reward count for boxSelected and tweens the lid off; on later taps it moves to the next
 * reward once the previous animation has finished. Each reward rolls a card tier, picks a card in
 * that tier, adds it through ItemsController.AddCards and animates its sprite. After the last
 * reward, one more tap resets the panel, hides it and frees the ball and the click collider.
 * IsOpen, IsNextReady, rewards and currentReward carry this state between taps.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenBox : MonoBehaviour {

    [SerializeField]
    private Image boxCap;
    [SerializeField]
    private Text openText;
    [SerializeField]
    private Text counterText;
    [SerializeField]
    private Image counterImage;
    [SerializeField]
    private GameObject canvas;

    public LoadOpenBoxCanvas.boxes boxSelected;


    /// <summary>
    /// Percent chances for each tier. For every box they add up to 100, so the roll of 1 to 100 in
    /// ShowReward always lands in one tier.
    /// </summary>
    private int classicOdds;
    private int crazyOdds;
    private int weirdOdds;
    private int legendOdds;
    private int luxuryOdds;

    private int rewards;
    private int currentReward;

    /// <summary>
    /// Tier sizes. Cards are numbered in tier order, so classic ids are 0-19, crazy 20-39, weird
    /// 40-49, legend 50-65 and luxury 66-68, all within the 85 card slots that ItemsController
    /// creates.
    /// </summary>
    private const int classicQty = 20;
    private const int crazyQty = 20;
    private const int weirdQty = 10;
    private const int legendQty = 16;
    private const int luxuryQty = 3;

    private bool IsOpen;
    private bool IsNextReady;



    private int globalReward;

    [Header("Rewards")]
    [SerializeField]
    private Image RewardImg;
    [SerializeField]
    private Image SunImg;

    [Header("Positions")]
    [SerializeField]
    private GameObject boxCapInitialPosition;
    [SerializeField]
    private GameObject boxCapFinalPosition;
    [SerializeField]
    private GameObject RewardFinalPos;
    [SerializeField]
    private GameObject RewardInitialPos;

    [Header("Cards")]
    [SerializeField]
    private Sprite[] classicSprites;
    [SerializeField]
    private Sprite[] weirdSprites;
    [SerializeField]
    private Sprite[] crazySprites;
    [SerializeField]
    private Sprite[] legendSprites;
    [SerializeField]
    private Sprite[] luxurySprites;

    Quaternion finalRot;


    [Header("BottleRef")]
    [SerializeField]
    private BallController ball;
    [SerializeField]
    private Collider2D clickCollider;

    public void Open()
    {
        
        if (!IsOpen)
        {
            IsOpen = true;
            openText.gameObject.SetActive(false);
            SetOdds();
            counterImage.gameObject.SetActive(true);
            counterText.text = rewards.ToString();
            MoveCap();
        }
        else if (IsNextReady)
        {            
            // Taps made during an animation are ignored, because IsNextReady is set only when the
            // sun tween ends.
            CheckNextReward();
        }
    }

    void SetOdds()
    {
        RewardImg.transform.Rotate(Vector3.forward, 7);
        finalRot = RewardImg.transform.rotation;
        RewardImg.transform.Rotate(Vector3.forward, -7);
        switch (boxSelected)
        {
            case LoadOpenBoxCanvas.boxes.caja_amarilla:
                SetAmarillaOdds();
                break;
            case LoadOpenBoxCanvas.boxes.caja_periodica:
                SetAmarillaOdds();
                break;
            case LoadOpenBoxCanvas.boxes.caja_diaria:
                SetRojaOdds();
                break;
            case LoadOpenBoxCanvas.boxes.caja_roja:
                SetRojaOdds();
                break;
            case LoadOpenBoxCanvas.boxes.caja_verde:
                SetVerdeOdds();
                break;
            case LoadOpenBoxCanvas.boxes.caja_azul:
                SetAzulOdds();
                break;
            case LoadOpenBoxCanvas.boxes.caja_negra:
                SetNegraOdds();
                break;
            case LoadOpenBoxCanvas.boxes.caja_purple:
                SetPurpleOdds();
                break;
        }
    }

    void SetRewards(int min, int mid, int max)
    {
        // Rolls 1 to 100: a roll of 1-50 gives min (50%), 51-80 gives mid (30%) and 81-100 gives
        // max (20%). For example, a roll of 65 with SetRojaOdds gives 5 rewards.
        int globalReward = Random.Range(1, 101);
        if (globalReward <= 50)
        {
            rewards = min;
        }
        else if (globalReward <= 80)
        {
            rewards = mid;
        }
        else
        {
            rewards = max;
        }
    }

    void SetAmarillaOdds()
    {
        SetRewards(2, 3, 4);
        classicOdds = 75;
        crazyOdds = 20;
        weirdOdds = 5;
        legendOdds = 0;
        luxuryOdds = 0;
    }
    void SetRojaOdds()
    {
        SetRewards(4, 5, 6);
        classicOdds = 0;
        crazyOdds = 75;
        weirdOdds = 20;
        legendOdds = 5;
        luxuryOdds = 0;
    }
    void SetVerdeOdds()
    {
        SetRewards(6, 7, 8);
        classicOdds = 0;
        crazyOdds = 0;
        weirdOdds = 75;
        legendOdds = 20;
        luxuryOdds = 5;
    }
    void SetAzulOdds()
    {
        SetRewards(10, 11, 12);
        classicOdds = 0;
        crazyOdds = 0;
        weirdOdds = 0;
        legendOdds = 85;
        luxuryOdds = 15;
    }
    void SetNegraOdds()
    {
        SetRewards(10, 11, 12);
        classicOdds = 1;
        crazyOdds = 0;
        weirdOdds = 0;
        legendOdds = 0;
        luxuryOdds = 99;
    }
    void SetPurpleOdds()
    {
        SetRewards(30, 31, 32);
        classicOdds = 0;
        crazyOdds = 0;
        weirdOdds = 20;
        legendOdds = 55;
        luxuryOdds = 25;
    }

    private void MoveCap()
    {
        // The first reward appears only when the lid has finished moving, half a second after the
        // first tap.
        LeanTween.move(boxCap.gameObject, boxCapFinalPosition.transform.position, .5f).setOnComplete(()=> {
            ShowReward(RewardImg, RewardFinalPos);
        });
        LeanTween.rotate(boxCap.rectTransform, -26, .25f);
    }

    private void ShowReward(Image RewardImage, GameObject RewardPosition)
    {
        // currentReward counts the rewards already shown, so the counter shows how many remain:
        // with 3 rewards it reads 3 at opening, then 2, 1 and 0.
        currentReward++;
        counterText.text = (rewards - currentReward).ToString();
        int globalReward = Random.Range(1, 101);

        // Tiers are tested by cumulative odds. With SetAmarillaOdds, a roll of 90 is above classic
        // (75) but within classic plus crazy (95), so a crazy card is drawn.
        if (globalReward <= classicOdds)
        {            
            globalReward = FindReward(classicQty, 0);
            RewardImage.sprite = classicSprites[globalReward - 1];
        }
        else if (globalReward <= classicOdds + crazyOdds)
        {
            globalReward = FindReward(crazyQty, classicQty);
            RewardImage.sprite = crazySprites[globalReward - 1];
        }
        else if (globalReward <= classicOdds + crazyOdds + weirdOdds)
        {
            globalReward = FindReward(weirdQty, 40);
            RewardImage.sprite = weirdSprites[globalReward - 1];
        }
        else if (globalReward <= classicOdds + crazyOdds + weirdOdds + legendOdds)
        {
            globalReward = FindReward(legendQty, 50);
            RewardImage.sprite = legendSprites[globalReward - 1];
        }
        else if (globalReward <= classicOdds + crazyOdds + weirdOdds + legendOdds + luxuryOdds)
        {
            globalReward = FindReward(luxuryQty, 66);
            RewardImage.sprite = luxurySprites[globalReward - 1];
        }
               
        ShowRewardContinue(RewardImage, RewardPosition);
    }

    private void ShowRewardContinue(Image RewardImage, GameObject RewardPosition)
    {
        // ResetRewardPosition leaves both images at scale zero, so they grow into view as they
        // move.
        LeanTween.move(SunImg.gameObject, RewardPosition.transform.position, .25f).setOnComplete(SetNextReady);
        LeanTween.move(RewardImg.gameObject, RewardPosition.transform.position, .25f);
        LeanTween.scale(SunImg.rectTransform, Vector3.one * 2.35f, .25f);
        LeanTween.scale(RewardImg.rectTransform, Vector3.one * 2, .25f);
        LeanTween.rotate(RewardImage.rectTransform, 7, .25f);
    }

    private int FindReward(int qty, int minId)
    {
        // Random.Range with ints excludes the upper bound, so the index runs from 1 to qty. It
        // stays 1-based for the sprite lookup the caller makes and is shifted to 0-based for the
        // card id; for example, index 3 in the legend tier stores card 52.
        int rewardIndex = Random.Range(1, qty + 1);
        ItemsController.AddCards((rewardIndex - 1) + minId, 1);
        return rewardIndex;
    }

    private void CheckNextReward()
    {
        // Cleared first, so taps made before the next reward's tween finishes are ignored.
        IsNextReady = false;
        ResetRewardPosition();
        // Once currentReward equals rewards, every reward has been shown, so this tap closes the
        // panel instead.
        if (currentReward < rewards)
        {
            ShowReward(RewardImg, RewardFinalPos);
        }
        else
        {
            ResetAll();
        }
    }

    private void SetNextReady()
    {
        IsNextReady = true;
    }

    private void ResetRewardPosition()
    {
        SunImg.rectTransform.localScale = Vector3.zero;
        RewardImg.rectTransform.localScale = Vector3.zero;
        SunImg.transform.position = RewardInitialPos.transform.position;
        RewardImg.transform.position = RewardInitialPos.transform.position;
        RewardImg.transform.Rotate(Vector3.forward, -7);
    }

    private void ResetAll()
    {
        // Returns IsOpen, IsNextReady and currentReward to their first-tap state so the next
        // opening starts fresh, and restores the panel, the counter, the ball and the click
        // collider.
        IsOpen = false;
        IsNextReady = false;
        RewardImg.transform.localScale = Vector3.zero;
        boxCap.transform.position = boxCapInitialPosition.transform.position;
        LeanTween.rotate(boxCap.rectTransform, 26, .01f);
        openText.gameObject.SetActive(true);
        canvas.SetActive(false);
        counterImage.gameObject.SetActive(false);
        currentReward = 0;
        if (ball)
        {
            ball.BoxPanelOpen(false);
        }

        if (clickCollider)
        {
            clickCollider.enabled = true;
        }
    }
}
