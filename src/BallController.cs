/*
 * Drives the ball: taps push it toward the basket's side, it wraps at the screen edges, and
 * entering the hoop trigger while falling scores. A shot that touched the rim ("Canasta") in the
 * last half second scores plainly and resets the perfect streak; otherwise the streak grows,
 * lighting lights, showing a sprite, shaking the camera and flashing colors. After each score it
 * flips BasketController's side flag, disables the basket colliders and, 0.2 s later, has the
 * basket move across; GameController reads hitFloor to decide when the game may end.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
    #region Vars
    private Rigidbody2D rigidBody;


    [SerializeField] private BasketController basketController;
    [SerializeField] private GameController gameController;
    [SerializeField] private NetController netController;
    [SerializeField] private ScoreManager scoreManager;
    [SerializeField] private CameraShake cameraShake;
    [SerializeField] private ColorRandomizer colorRandomizer;

    [SerializeField] private float ForceX;
    [SerializeField] private float ForceY;

    [SerializeField] private ParticleSystem[] particles;
    private ParticleSystem usedParticle;

    [SerializeField] private Light[] lights;
    [SerializeField] private Sprite[] perfectSprites;
    [SerializeField] private UnityEngine.UI.Image perfectImage;

    private bool _bBoxPanelOpen;
    private bool enteredTrigger;
    private bool hitCollider;
    public bool hitFloor;

    private int perfectCount;
    private int perfectMultiplier = 2;
    private int maxPerfectCount = 10;

    private VibratorPlugin vibratorPlugin;

    #endregion Vars

    #region MonoBehaviours

    private void Awake()
    {
        vibratorPlugin = VibratorPlugin.GetInstance();
        vibratorPlugin.SetDebug(0);
        vibratorPlugin.Init();
    }

    private void OnDisable()
    {
        vibratorPlugin.StopVibrate();
    }

    // Use this for initialization
    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();

        // Random.Range with ints excludes the upper bound, so any index of particles can be
        // picked; the array must not be empty.
        usedParticle = particles[UnityEngine.Random.Range(0, particles.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        ControlPosition();
    }

    #endregion MonoBehaviours

    public void AddForce()
    {
        // Taps are ignored while a box panel is open and for 0.3 s after a basket, until
        // ResetTrigger runs.
        if (_bBoxPanelOpen || enteredTrigger)
            return;
        SoundsManager.Instance.PlayBounce();
        hitFloor = false;
        // Zeroing velocity first makes each tap give the same impulse whatever the ball's current
        // motion.
        rigidBody.velocity = Vector2.zero;
        Vector2 force = new Vector2(basketController.isOnright ? ForceX : -ForceX, ForceY);
        rigidBody.AddForce(force, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Past x = ±4 the ball is put back at ±2.75: on the basket's side it reappears on the opposite
    /// side, otherwise it is pulled back on the same side. E.g. basket on the right and x = 4.1
    /// gives x = -2.75.
    /// </summary>
    private void ControlPosition()
    {
        if (transform.position.x > 4f && basketController.isOnright)
        {
            transform.position = new Vector3(-2.75f, transform.position.y, 0f);
        }
        else if (transform.position.x < -4f && !basketController.isOnright)
        {
            transform.position = new Vector3(2.75f, transform.position.y, 0f);
        }
        else if (transform.position.x > 4f && !basketController.isOnright)
        {
            transform.position = new Vector3(2.75f, transform.position.y, 0f);
        }
        else if (transform.position.x < -4f && basketController.isOnright)
        {
            transform.position = new Vector3(-2.75f, transform.position.y, 0f);
        }
    }

    public void ResetPosition()
    {
        transform.position = Vector3.zero;
        usedParticle.Stop();
        usedParticle = particles[UnityEngine.Random.Range(0, particles.Length)];
        perfectCount = 0;

        foreach (Light light in lights)
        {
            light.enabled = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Equals("Canasta"))
        {
            // Restarting the timer keeps hitCollider true until 0.5 s after the latest rim
            // contact.
            if (IsInvoking("ResetCollision"))
                CancelInvoke("ResetCollision");
            Invoke("ResetCollision", 0.5f);
            SoundsManager.Instance.PlayBounce();
            hitCollider = true;
        }

        if (collision.gameObject.name.Equals("Floor"))
        {
            SoundsManager.Instance.PlayBounce();
            // Slow upward rebounds off the floor are cancelled, so the ball settles instead of
            // bouncing again.
            if (rigidBody.velocity.y < 2.4f)
            {
                var nVelocity = rigidBody.velocity;
                nVelocity.y = 0f;
                rigidBody.velocity = nVelocity;
            }

            hitFloor = true;
            return;
        }

        if (collision.gameObject.name.Equals("Agarre"))
        {
            SoundsManager.Instance.PlayTablero();
            return;
        }

        if (collision.gameObject.name.Equals("Basket"))
        {
            netController.PlayGolpe();
        }
    }

    private void ResetCollision()
    {
        hitCollider = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a falling ball counts, so passing up through the hoop scores nothing.
        if (rigidBody.velocity.y < 0)
        {
            netController.PlayCanasta();
            enteredTrigger = true;
            Invoke("ResetTrigger", 0.3f);
            // playTime shrinks before AddPlayTime below, so the refill is capped at the new,
            // shorter limit.
            gameController.DecreasePlayTime();


            if (hitCollider)
            {
                gameController.AddPlayTime(30);
                scoreManager.AddScore(false, 0, 1);
                usedParticle.Stop();
                usedParticle = particles[UnityEngine.Random.Range(0, particles.Length)];
                perfectCount = 0;

                foreach (Light light in lights)
                {
                    light.enabled = false;
                }

                SoundsManager.Instance.PlaySuccess();
                SoundsManager.Instance.PlayAplausos1();
            }
            else
            {
                // Indexing uses the count before the increment, which reaches at most
                // maxPerfectCount, so lights and perfectSprites need maxPerfectCount + 1 entries.
                lights[perfectCount].enabled = true;
                perfectImage.sprite = perfectSprites[perfectCount];


                vibratorPlugin.Vibrate(150);
                ResetPerfectImage();
                BringImageToFront();
                perfectCount++;
                perfectCount = Mathf.Min(perfectCount, maxPerfectCount);
                // E.g. the third perfect in a row: perfectCount 3 gives a 0.325 shake for 0.33 s
                // and AddScore(true, 3, 6).
                cameraShake.Shake(0.25f + perfectCount * 0.025f, 0.33f);
                colorRandomizer.ChangeColor(0.33f);
                scoreManager.AddScore(true, perfectCount, perfectCount * perfectMultiplier);
                usedParticle.Play();
                SoundsManager.Instance.PlaySuccessGold();
                SoundsManager.Instance.PlayAplausos2();
                gameController.AddPlayTime(30);
            }

            Vector2 velocity = rigidBody.velocity;
            // Horizontal speed is dropped so the ball falls straight down after scoring.
            velocity.x = 0;
            rigidBody.velocity = velocity;

            basketController.InvertBool();
            // Colliders stay off until the basket's MoveRight or MoveLeft re-enables them as it
            // slides back in.
            basketController.SetColliders(false);

            Invoke("ChangePos", 0.2f);
        }
    }

    private void ResetTrigger()
    {
        enteredTrigger = false;
    }

    private void ChangePos()
    {
        basketController.ChangePos();
    }

    public void BoxPanelOpen(bool panel)
    {
        _bBoxPanelOpen = panel;
    }

    private void ResetPerfectImage()
    {
        // Starting from zero scale and full transparency, BringImageToFront grows and fades the
        // image in over 0.1 s, then HideImage shrinks and fades it out over 0.75 s.
        perfectImage.gameObject.transform.localScale = Vector3.zero;
        Color nColor = perfectImage.color;
        nColor.a = 0f;
        perfectImage.color = nColor;
    }

    private void BringImageToFront()
    {
        LeanTween.scale(perfectImage.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeInOutBounce)
            .setOnComplete(HideImage);
        LeanTween.alpha(perfectImage.rectTransform, 1, 0.1f);
    }

    private void HideImage()
    {
        LeanTween.scale(perfectImage.gameObject, Vector3.zero, 0.75f);
        LeanTween.alpha(perfectImage.rectTransform, 0, 0.75f);
    }
}
