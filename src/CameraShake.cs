/*
 * Jitters the camera for a set time, then snaps it back to where it was in Awake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float shaketimer;
    public float shakeAmount;
 
    private Vector3 startingPos;

    void Awake()
    {
        startingPos = transform.position;
    }
    
    void Update()
    {
        if (shaketimer >= 0)
        {
            // Offsets add to the current position each frame, so the camera wanders by up to
            // shakeAmount per frame until the timer goes negative and startingPos is restored.
            Vector2 ponto = Random.insideUnitCircle * shakeAmount;
            transform.position = new Vector3(transform.position.x + ponto.x, transform.position.y + ponto.y,
                transform.position.z);
            shaketimer -= Time.deltaTime;
        }
        else
        {
            transform.position = startingPos;
        }
    }

    public void Shake(float shakePower, float shakeDuration)
    {
        shakeAmount = shakePower;
        shaketimer = shakeDuration;
    }
}
