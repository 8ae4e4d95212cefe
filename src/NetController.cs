/*
 * Fires Animator triggers for two actions; after "canasta" fires, a flag blocks "golpe" triggers
 * until a delayed Invoke clears it half a second later.
 */
using UnityEngine;

public class NetController : MonoBehaviour
{
    private Animator animator;

    private bool playingCanasta;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void PlayCanasta()
    {
        playingCanasta = true;
        animator.SetTrigger("canasta");
        // Invoke looks up ResetCanasta by name, so renaming that method silently leaves the flag
        // stuck true.
        Invoke("ResetCanasta", 0.5f);
    }

    private void ResetCanasta()
    {
        playingCanasta = false;
    }

    public void PlayGolpe()
    {
        if (playingCanasta)
        {
            return;
        }
        animator.SetTrigger("golpe");
    }
}
