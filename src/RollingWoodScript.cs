/*
 * Spins the arcade target around z and sticks thrown Player objects into it. Update rotates it at
 * RotationSpeed degrees per second while roll is set, and FixedUpdate ramps that speed up and
 * down, reversing the direction at the bottom of each cycle. A hit from a Player collider not
 * tagged Death spawns the next knife, parents the Player to this object so it turns with it,
 * freezes it and counts the hit. Player calls StopRolling when a throw dies.
 */
using System.Collections;
using UnityEngine;

public class RollingWoodScript : MonoBehaviourHelper
{
    public Animator animator;
    private bool roll = false;

    private float speedIncreaserTimer;
    public float actualSpeed;

    public float RotationSpeed = 200f;
    public float initialSpeed = 150f;
    public float maximumSpeed = 200f;
    public float increaseAmount = 1;
    public bool increase = true;
    public bool clockwise;

    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        StartRolling();
    }

    /// <summary>
    /// Each enable starts a fresh round: the stuck count goes to 0 and rolling resumes. OnEnable
    /// runs before Start on first activation, and animator is assigned only in Start.
    /// </summary>
    void OnEnable()
    {
        gameManager.arcadeKnifeStuckCount = 0;
        StartRolling();
    }

    void OnDisable()
    {
        Debug.Log("Arcade Knife Stuck Count : " + gameManager.arcadeKnifeStuckCount);
    }

    private void Update()
    {
        if (roll)
        {
            transform.Rotate((clockwise ? -1 : 1) * Vector3.forward * Time.deltaTime * RotationSpeed);
        }
    }

    /// <summary>
    /// speedIncreaserTimer is never reset, and the ramp sets the speed to initialSpeed + timer *
    /// increaseAmount. With the defaults of 150, 200 and 1, the timer grows by one unit per second
    /// of physics time, so the speed passes 200 after about 50 s and the ramp flips downward. The
    /// speed then falls until the timer drops below -150, when the ramp flips upward again and the
    /// spin direction reverses.
    /// </summary>
    void FixedUpdate()
    {
        if (increase == true)
        {
            if (RotationSpeed <= maximumSpeed)
            {
                speedIncreaserTimer += Time.deltaTime;
                RotationSpeed = initialSpeed + speedIncreaserTimer * increaseAmount;
            }
            else
            {
                RotationSpeed = maximumSpeed;
                RotationSpeed = 120f;
                ChangeIncrease();
            }
        }
        else
        {
            if (RotationSpeed >= 0)
            {
                speedIncreaserTimer -= Time.deltaTime;
                RotationSpeed = initialSpeed + speedIncreaserTimer * increaseAmount;
            }
            else
            {
                RotationSpeed = initialSpeed;
                RotationSpeed = maximumSpeed;
                ChangeIncrease();
                ChangerDirection();
            }
        }
    }

    void ChangeIncrease()
    {
        increase = !increase;
    }

    void ChangerDirection()
    {
        clockwise = !clockwise;
    }

    IEnumerator RotationChangeCoroutine()
    {
        yield return new WaitForSeconds(1.0f);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponentInParent<Player>() && !collision.tag.Equals("Death"))
        {
            gameManager.knifeGenerateScript.createKnife();
            collision.gameObject.GetComponentInParent<Player>().transform.parent = this.transform;
            collision.gameObject.GetComponentInParent<Player>().transform.GetComponent<Rigidbody2D>().gravityScale = 0f;
            collision.gameObject.GetComponentInParent<Player>().transform.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

            // Every collider of the stuck Player becomes solid, tagged Death and placed on layer
            // 14. Later throws that touch it are therefore handled as Death hits by Player and
            // ignored by the check above.
            Collider2D[] childs = collision.gameObject.GetComponentInParent<Player>().transform.GetComponentsInChildren<Collider2D>();
            for (int i = 0; i < childs.Length; i++)
            {
                childs[i].transform.gameObject.layer = 14;
                childs[i].transform.gameObject.tag = "Death";
                childs[i].isTrigger = false;
            }

            animator.SetTrigger("Hit");
            gameManager.arcadeKnifeStuckCount++;
            gameManager.uiManager.SetStuckInAmount(gameManager.arcadeKnifeStuckCount);

            // The particle effect is optional; when one is assigned, it is restarted at the
            // knife's position with a colour chosen from the current swordNumber.
            if (gameManager.particleSystemOnWoodStuckIn)
            {
                gameManager.particleSystemOnWoodStuckIn.Stop();
                gameManager.particleSystemOnWoodStuckIn.transform.position = new Vector3(collision.gameObject.transform.position.x, collision.gameObject.transform.position.y, collision.gameObject.transform.position.z);
                gameManager.particleSystemOnWoodStuckIn.startColor = gameManager.getParticleEffectColor(gameManager.swordNumber);
                gameManager.particleSystemOnWoodStuckIn.Play();
            }
        }
    }

    public void StartRolling()
    {
        roll = true;
    }

    public void StopRolling()
    {
        roll = false;
    }
}
