/*
 * Turns this object toward the ball, closing a quarter of the remaining angle each physics step.
 */
using UnityEngine;

public class LookAtBall : MonoBehaviour
{
    [SerializeField] private GameObject Ball;

    private void FixedUpdate()
    {
        var fwd = (Ball.transform.position - transform.position);
        var rotation = Quaternion.LookRotation(fwd);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 0.25f);
    }
}
