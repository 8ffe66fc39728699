/*
 * Controls a thrown object that the player aims and launches with a swipe. Start hooks
 * StartFiring, Fire and EndFiring to the InputManager swipe events and builds a pool of preview
 * dots. While the finger moves, the dots are laid out in a straight line from the swipe start,
 * pointing opposite the drag. On release, a strong enough downward swipe switches the Rigidbody2D
 * to gravity, pushes it and starts it spinning. Shortly after launch a coroutine sets which child
 * colliders are triggers and turns gameManager.checkPlayerCollision back on; a first trigger
 * contact with Death or Spike freezes the object, flashes it and ends the arcade round a second
 * later.
 */
using System.Collections;
using UnityEngine;

public class Player : MonoBehaviourHelper
{
    /// <summary>
    /// Invoked by EndTurn; while no other script has subscribed it stays null and EndTurn does
    /// nothing.
    /// </summary>
    public System.Action TurnEnded;

    [SerializeField]
    public GameObject dotPrefab;

    [SerializeField]
    public GameObject dotTopCirclePrefab;

    [SerializeField]
    public GameObject dotBottomCirclePrefab;

    [SerializeField]
    private float rotationSpeed;

    [SerializeField]
    private float movementSpeed;

    /// <summary>
    /// Spin direction while airborne, chosen in EndFiring from the sign of the swipe's x component.
    /// </summary>
    private bool clockWiseRotation;

    public bool isSticky = true;

    /// <summary>
    /// Pool of preview dot transforms built in SetUpTrajectoryDots; the dots are created without a
    /// parent, so moving this object does not move them.
    /// </summary>
    public System.Collections.Generic.List<Transform> trajectoryDots;

    public bool isOnGround = true;

    /// <summary>
    /// Pool size, stored as a float. With 10, dots 0 to 9 are made and dot 9 gets the top circle; a
    /// fractional value such as 10.5 makes 11 dots, and no index matches numberOfDots - 1.
    /// </summary>
    [SerializeField]
    private float numberOfDots = 10;

    /// <summary>
    /// One-shot gate for OnTriggerEnter2D: the first trigger contact clears it and nothing here
    /// sets it back, so only that first contact is examined.
    /// </summary>
    private bool checkTrigger = true;

    private void Start()
    {
        SubscribeToInputManager();
        SetUpTrajectoryDots();
    }

    /// <summary>
    /// Per-frame visuals, skipped entirely while gameManager.rollingWoodMode is on.
    /// </summary>
    private void Update()
    {
        if (!gameManager.rollingWoodMode)
        {
            // While airborne it spins at rotationSpeed degrees per second around z; the negative
            // forward axis turns it clockwise.
            if (!isOnGround)
            {
                if (clockWiseRotation)
                {
                    transform.Rotate(-Vector3.forward, rotationSpeed * Time.deltaTime);

                    // eulerAngles.z is reported in the range 0 to 360, so the trail is hidden only
                    // while the angle sits in the first 45 degrees of that range.
                    if (transform.eulerAngles.z < 45)
                    {
                        GetComponentInChildren<TrailRenderer>().enabled = false;
                    }
                }
                else
                {
                    transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);

                    if (transform.eulerAngles.z < 45)
                    {
                        GetComponentInChildren<TrailRenderer>().enabled = false;
                    }
                }
            }

            // Each frame, every dot with a SpriteRenderer is recoloured with
            // gameManager.TrajectoryNormalColor; destroyed dots fail the null check and are
            // skipped.
            if (trajectoryDots.Count != 0)
            {
                foreach (Transform d in trajectoryDots)
                {
                    if (d && d.GetComponent<SpriteRenderer>())
                    {
                        if (gameManager.everyThingDouble)
                        {
                            d.GetComponent<SpriteRenderer>().color = gameManager.TrajectoryNormalColor;
                        }
                        else
                        {
                            d.GetComponent<SpriteRenderer>().color = gameManager.TrajectoryNormalColor;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reattaches the swipe handlers. A += on a handler that is still attached adds a second copy,
    /// and each handler would then run twice per swipe.
    /// </summary>
    public void StartTurn()
    {
        SubscribeToInputManager();
    }

    public void SubscribeToInputManager()
    {
        InputManager.OnSwipeStarted += StartFiring;
        InputManager.OnSwipe += Fire;
        InputManager.OnSwipeEnded += EndFiring;
    }

    public void UnsubscribeToInputManager()
    {
        InputManager.OnSwipeStarted -= StartFiring;
        InputManager.OnSwipe -= Fire;
        InputManager.OnSwipeEnded -= EndFiring;
    }

    private void EndTurn()
    {
        if (TurnEnded != null)
            TurnEnded();
    }

    /// <summary>
    /// Swipe start: any visible tutorial panel is closed first, then every dot is stacked at the
    /// touch point and shown until Fire spreads them out.
    /// </summary>
    private void StartFiring(Vector3 startPos)
    {
        if (gameManager.uiManager.TutorialPanel.activeSelf)
        {
            gameManager.uiManager.OnTutorialPanelClick();
        }

        if (gameManager.uiManager.PurchaseTutorialPanel.activeSelf)
        {
            gameManager.uiManager.PurchaseTutorialPanel.SetActive(false);
        }

        if (gameManager.uiManager.AutoFlipTutorialPanel.activeSelf)
        {
            gameManager.uiManager.AutoFlipTutorialPanel.SetActive(false);
        }

        foreach (Transform d in trajectoryDots)
        {
            d.position = startPos;
            d.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A zero movement would give a zero-length direction, so it is skipped and the dots keep their
    /// previous layout.
    /// </summary>
    private void Fire(Vector3 movement, Vector3 startPosition, Vector3 currentPosition)
    {
        if (movement == Vector3.zero)
            return;

        // Negated so the preview points opposite the drag, which matches the launch force in
        // EndFiring.
        SetTrajectoryPoints(startPosition, -movement, currentPosition);
    }

    /// <summary>
    /// Dots are hidden first. The throw happens only when movement.y is -2 or less, because the two
    /// early returns together reject every y above -2. For example, (1, -3, 0) launches, while
    /// (-0.5, -1, 0) or any upward swipe just ends the aim.
    /// </summary>
    private void EndFiring(Vector3 movement, Vector3 startPosition, Vector3 currentPosition)
    {
        foreach (Transform d in trajectoryDots)
            d.gameObject.SetActive(false);
        if (movement.y > 0.4)
        {
            return;
        }
        else
        {
            if (movement.y > -2)
            {
                return;
            }
        }

        // Input is blocked and collision checks are paused for the flight; TriggerOnCoroutine
        // turns collision checks back on after 0.2 s.
        gameManager.inputManager.allowed = false;
        gameManager.checkPlayerCollision = false;

        // A leftward swipe (negative x) picks clockwise spin; zero or positive x picks
        // counter-clockwise.
        if (movement.x < 0)
        {
            clockWiseRotation = true;
        }
        else
        {
            clockWiseRotation = false;
        }

        GetComponent<Rigidbody2D>().gravityScale = 1f;
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        GetComponentInChildren<TrailRenderer>().enabled = true;
        // The force is the reversed swipe scaled by movementSpeed: movement (1, -3) pushes along
        // (-1, 3), up and to the left.
        GetComponent<Rigidbody2D>().AddForce(-movement * movementSpeed);

        StartCoroutine(TriggerOnCoroutine());

        // Marks the object as airborne so Update starts spinning it, flags the turn as running for
        // RollingItemScript, and zeroes the wood counter and the four boundary collision counters
        // for this throw.
        isOnGround = false;
        gameManager.isTurnOn = true;
        gameManager.woodCollider.CollisionCount = 0;
        gameManager.outOfBoundColliderLeft.collisionCount = 0;
        gameManager.outOfBoundColliderRight.collisionCount = 0;
        gameManager.outOfBoundColliderTop.collisionCount = 0;
        gameManager.outOfBoundColliderBottom.collisionCount = 0;

        // When the object's name contains IceCream or Bottle, the purchased flag for entry 2 or 6
        // of groundNameList is saved; playItemUnlocked runs only on the first save, while the flag
        // still reads 0.
        if (transform.gameObject.transform.name.Contains("IceCream"))
        {
            if (PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[2] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 0)
            {
                PlayerPrefs.SetInt(gameManager.groundManager.groundNameList[2] + Constants.GROUND + Constants.IS_PURCHASED, 1);
                gameManager.uiManager.playItemUnlocked();
            }
        }
        if (transform.gameObject.transform.name.Contains("Bottle"))
        {
            if (PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[6] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 0)
            {
                PlayerPrefs.SetInt(gameManager.groundManager.groundNameList[6] + Constants.GROUND + Constants.IS_PURCHASED, 1);
                gameManager.uiManager.playItemUnlocked();
            }
        }
    }

    /// <summary>
    /// Waits 0.2 s after launch. Then, among direct children only, those tagged EdgeCollider become
    /// triggers and every other child with a Collider2D becomes solid, before collision checks are
    /// allowed again. If an Animator is present, its PenKnife trigger fires and the trail is turned
    /// off.
    /// </summary>
    IEnumerator TriggerOnCoroutine()
    {
        yield return new WaitForSeconds(0.2f);
        foreach (Transform child in transform)
        {
            if (child.CompareTag("EdgeCollider"))
            {
                child.GetComponent<Collider2D>().isTrigger = true;
            }
            else if (child.GetComponent<Collider2D>())
            {
                child.GetComponent<Collider2D>().isTrigger = false;
            }
        }

        gameManager.checkPlayerCollision = true;

        if (this.gameObject.GetComponent<Animator>())
        {
            this.gameObject.GetComponent<Animator>().SetTrigger("PenKnife");
            this.GetComponentInChildren<TrailRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Builds the dot pool. The first dot uses the bottom-circle prefab at scale 0.15, the last
    /// uses the top-circle prefab at 0.5, and the rest use the plain prefab at half its own scale.
    /// All start hidden at the origin. Calling it again replaces the list; the earlier dots are not
    /// destroyed.
    /// </summary>
    public void SetUpTrajectoryDots()
    {
        trajectoryDots = new System.Collections.Generic.List<Transform>();
        for (int i = 0; i < numberOfDots; i++)
        {
            GameObject dot;
            if (i == 0)
            {
                dot = Instantiate(dotBottomCirclePrefab);
                dot.transform.localScale = new Vector3(0.15f, 0.15f, 1);
            }
            else if (i == numberOfDots - 1)
            {
                dot = Instantiate(dotTopCirclePrefab);
                dot.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            }
            else
            {
                dot = Instantiate(dotPrefab);
                dot.transform.localScale *= 0.5f;
            }
            dot.transform.position = Vector3.zero;
            dot.SetActive(false);
            trajectoryDots.Add(dot.transform);
        }
    }

    /// <summary>
    /// Speed and angle are recovered from direction and turned back into x and y, so dot k sits at
    /// posStart + direction * 0.1 * (k + 1). For direction (3, 4), speed is 5 and the angle is
    /// about 53.13 degrees, so dot 0 lands at +(0.3, 0.4) and the tenth at +(3, 4). No gravity is
    /// applied, and z is forced to 0.
    /// </summary>
    private void SetTrajectoryPoints(Vector3 posStart, Vector3 direction, Vector3 currentPosition)
    {
        float velocity = Mathf.Sqrt((direction.x * direction.x) + (direction.y * direction.y));
        float angle = Mathf.Rad2Deg * (Mathf.Atan2(direction.y, direction.x));
        float fTime = 0;

        fTime += 0.1f;
        foreach (Transform d in trajectoryDots)
        {

            float dx = velocity * fTime * Mathf.Cos(angle * Mathf.Deg2Rad);
            float dy = velocity * fTime * Mathf.Sin(angle * Mathf.Deg2Rad);
            Vector3 pos = new Vector3(posStart.x + dx, posStart.y + dy, 0);
            d.position = pos;
            d.gameObject.SetActive(true);
            d.eulerAngles = new Vector3(0, 0, angle);
            fTime += 0.1f;
        }
    }

    /// <summary>
    /// Removing a handler that is not attached leaves the event unchanged, so these calls work
    /// whether or not the handlers are currently attached.
    /// </summary>
    private void OnDestroy()
    {
        UnsubscribeToInputManager();
    }

    private void OnDisable()
    {
        UnsubscribeToInputManager();
    }

    /// <summary>
    /// OnEnable runs before Start on first activation, so the subscription made in Start is the one
    /// that remains afterwards.
    /// </summary>
    private void OnEnable()
    {
        UnsubscribeToInputManager();
    }

    public void DisableDots()
    {
        foreach (Transform d in trajectoryDots)
            d.gameObject.SetActive(false);
    }

    public void EnableDots(Vector3 startPos)
    {
        foreach (Transform d in trajectoryDots)
        {
            d.position = startPos;
            d.gameObject.SetActive(true);
        }
    }

    public void Swipe(Vector3 movement, Vector3 startPosition, Vector3 currentPosition)
    {
        if (movement == Vector3.zero)
            return;

        SetTrajectoryPoints(startPosition, -movement, currentPosition);
    }

    /// <summary>
    /// Launches straight up with a fixed force of 1000 and gravity off, unlike EndFiring, which
    /// takes force and spin from the swipe and turns gravity on.
    /// </summary>
    public void ThrowKnife()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        GetComponentInChildren<TrailRenderer>().enabled = true;
        GetComponent<Rigidbody2D>().AddForce(Vector3.up * 1000);
    }

    /// <summary>
    /// checkTrigger is cleared before the tag test, so a first contact with any other tag also uses
    /// up the gate.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (checkTrigger)
        {
            checkTrigger = false;
            Debug.Log("OnTriggerEnter , Tag : " + collision.gameObject.tag + " , Layer : " + collision.gameObject.layer + " , Name : " + collision.gameObject.transform.name);
            // On Death or Spike, the wood stops and the body is frozen. Each child collider then
            // becomes a solid, Death-tagged collider on layer 14, and RollingWoodScript ignores
            // colliders tagged Death, so this object is not counted as stuck.
            if (collision.gameObject.transform.tag.Equals("Death") || collision.gameObject.transform.tag.Equals("Spike"))
            {
                Debug.Log("Death , Tag : " + collision.gameObject.tag + " , Layer : " + collision.gameObject.layer + " , Name : " + collision.gameObject.transform.name);

                gameManager.rollingWoodScript.StopRolling();

                transform.GetComponent<Rigidbody2D>().gravityScale = 0f;
                transform.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

                Collider2D[] childs = transform.GetComponentsInChildren<Collider2D>();
                for (int i = 0; i < childs.Length; i++)
                {
                    childs[i].transform.gameObject.layer = 14;
                    childs[i].transform.gameObject.tag = "Death";
                    childs[i].isTrigger = false;
                }

                StartFlashing();
                StartCoroutine(finishArcade());
            }
        }
    }

    /// <summary>
    /// Ends the round one second after a death through SetRollingWoodModeOff.
    /// </summary>
    private IEnumerator finishArcade()
    {
        yield return new WaitForSeconds(1.0f);
        gameManager.uiManager.SetRollingWoodModeOff();
    }

    public void StartFlashing()
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        StartCoroutine(Flash(renderers));
    }

    /// <summary>
    /// Toggles every given renderer off and on every 0.1 s with no exit condition; it runs until
    /// Unity stops the coroutine, as happens when this object is disabled or destroyed.
    /// </summary>
    IEnumerator Flash(SpriteRenderer[] renderers)
    {
        bool on = true;
        Color colorA;
        ColorUtility.TryParseHtmlString("FFFFFF00", out colorA);
        Color colorB;
        ColorUtility.TryParseHtmlString("FFFFFFFF", out colorB);
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (on)
            {
                for (int i = 0; i < renderers.Length; ++i)
                {
                    renderers[i].enabled = false;
                }

            }
            else
            {
                for (int i = 0; i < renderers.Length; ++i)
                {
                    renderers[i].enabled = true;
                }
            }
            on = !on;
        }
    }
}
