/*
 * Places the hoop at a random height on the left or right edge and moves it across after each
 * score: it slides off its current side, reappears beyond the far edge at a new height, turns 180°
 * around the y axis and slides in, re-enabling its colliders as that slide starts. isOnright tells
 * BallController which way to push.
 */
using UnityEngine;

public class BasketController : MonoBehaviour
{
    public bool isOnright
    {
        get;
        private set;
    }


    private Collider2D[] colliders;
    private float minHeight = -1.5f;
    private float maxHeight = 3.85f;

    private float rightX = 2.72f;
    private float leftX = -2.72f;
    private float execTime = 0.15f;


    private void Awake()
    {
        colliders = GetComponentsInChildren<Collider2D>();
    }

    // Use this for initialization
    private void Start()
    {
        SetRandomPos();
    }

    public void SetColliders(bool active)
    {
        foreach (Collider2D collider in colliders)
        {
            collider.enabled = active;
        }
    }

    private void SetRandomPos()
    {
        int x = Random.Range(0, 2);
        float rPos;

        // Random.Range(0, 2) yields 0 or 1; 1 picks the left edge with a 180° turn, leaving
        // isOnright at its default false.
        if (x > 0)
        {
            rPos = leftX;
            transform.Rotate(Vector3.up, 180f);
        }
        else
        {
            rPos = rightX;
            isOnright = true;
        }

        float randHeight = Random.Range(minHeight, maxHeight);
        transform.position = new Vector3(rPos, randHeight, 0f);
    }

    public void InvertBool()
    {
        isOnright = !isOnright;
    }

    public void ChangePos()
    {
        // Callers have already flipped isOnright via InvertBool, so this temporary flip recovers
        // the side the hoop is leaving: from the right it exits to x = 5 and respawns left; the
        // final flip restores the caller's value.
        isOnright = !isOnright;

        if (isOnright)
        {
            LeanTween.moveLocalX(gameObject, 5f, execTime).setOnComplete(SpawnOnLeft);
        }
        else
        {
            LeanTween.moveLocalX(gameObject, -5f, execTime).setOnComplete(SpawnOnRight);
        }

        isOnright = !isOnright;
    }

    private void SpawnOnLeft()
    {
        float randHeight = Random.Range(minHeight, maxHeight);
        transform.position = new Vector3(leftX - 5f, randHeight, 0f);
        transform.Rotate(Vector3.up, 180f);
        Invoke("MoveRight", 0.1f);
    }

    private void MoveRight()
    {
        LeanTween.moveLocalX(gameObject, leftX, execTime);
        SetColliders(true);
    }

    private void SpawnOnRight()
    {
        float randHeight = Random.Range(minHeight, maxHeight);
        transform.position = new Vector3(rightX + 5f, randHeight, 0f);
        transform.Rotate(Vector3.up, 180f);
        Invoke("MoveLeft", 0.1f);
    }

    private void MoveLeft()
    {
        LeanTween.moveLocalX(gameObject, rightX, execTime);
        SetColliders(true);
    }
}
