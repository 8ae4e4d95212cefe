/*
 * Each Play method sends its one clip to the AudioSource on the same object through PlayOneShot,
 * so several sounds can overlap. Awake fills both Instance and audioSource, so a Play call through
 * Instance fails before any Awake has run. Awake does not check for an existing Instance, so the
 * last one to wake replaces it.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds through one AudioSource; Instance lets any script reach it.
/// </summary>
public class SoundsManager : MonoBehaviour
{
    public static SoundsManager Instance { get; private set; }

    /// <summary>
    /// Each clip field is filled by name, by the scene builder's reflection.
    /// </summary>
    [SerializeField] private AudioClip bounce;
    [SerializeField] private AudioClip tablero;
    [SerializeField] private AudioClip success;
    [SerializeField] private AudioClip aplausos1;
    [SerializeField] private AudioClip successGold;
    [SerializeField] private AudioClip aplausos2;
    [SerializeField] private AudioClip whistle;
    [SerializeField] private AudioClip finalCount;

    private AudioSource audioSource;

    private void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayBounce()
    {
        audioSource.PlayOneShot(bounce);
    }

    public void PlayTablero()
    {
        audioSource.PlayOneShot(tablero);
    }

    public void PlaySuccess()
    {
        audioSource.PlayOneShot(success);
    }

    public void PlayAplausos1()
    {
        audioSource.PlayOneShot(aplausos1);
    }

    public void PlaySuccessGold()
    {
        audioSource.PlayOneShot(successGold);
    }

    public void PlayAplausos2()
    {
        audioSource.PlayOneShot(aplausos2);
    }

    public void PlayWhistle()
    {
        audioSource.PlayOneShot(whistle);
    }

    public void PlayFinalCount()
    {
        audioSource.PlayOneShot(finalCount);
    }
}
