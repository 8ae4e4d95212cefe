/*
 * Keeps the coin total in PlayerPrefsData and shows it in a UI text, which is refreshed on Awake,
 * on every Update and after each change. The instance methods read the stored total, add to it or
 * subtract from it, while the static AddCoin changes it without touching any text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsController : MonoBehaviour {

    [SerializeField]
    private Text _coinsText;

    private void Awake()
    {
        _coinsText.text = PlayerPrefsData.GetCoins().ToString();
    }

    private void Update()
    {
        _coinsText.text = PlayerPrefsData.GetCoins().ToString();
    }
    public void AddCoins(int coin)
    {
        int coins = GetCoins();
        coins += coin;
        PlayerPrefsData.SaveCoins(coins);
        _coinsText.text = PlayerPrefsData.GetCoins().ToString();
    }

    public void UseCoins(int coin)
    {
        int coins = PlayerPrefsData.GetCoins();
        coins -= coin;
        PlayerPrefsData.SaveCoins(coins);
        _coinsText.text = PlayerPrefsData.GetCoins().ToString();
    }

    public int GetCoins()
    {
        return PlayerPrefsData.GetCoins();
    }

    public static void AddCoin(int coin)
    {        
        int coins = PlayerPrefsData.GetCoins() + coin;
        PlayerPrefsData.SaveCoins(coins);
    }
}
