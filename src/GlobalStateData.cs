using UnityEngine;

public class GlobalStateData : MonoBehaviour
{
    public static GlobalStateData Instance;
    public bool interstitialShown;

    public int banners;
    public int inters;
    public string[] banners_str;
    public string[] inters_str;
    public bool filled;


    /// <summary>
    /// The first instance survives scene loads; later copies destroy their whole GameObject.
    /// </summary>
    void Awake()
    {
        //If no instance exists yet, set it to this.
        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
            interstitialShown = false;
        }
        //If instance already exists:
        else if (Instance != this)
        {
            //Destroy this, this enforces our singleton pattern so there can only be one instance of GlobalStateData.
            Destroy(gameObject);
        }
    }
}
