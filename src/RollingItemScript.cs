/*
 * Pushes an item leftward with a constant force on every physics step while roll is true. A
 * trigger contact during a thrown turn, when gameManager.isTurnOn and checkPlayerCollision are
 * both true as Player sets them after launch, has several effects. It slices Destructible2D
 * objects along a vertical line at the item's x, flags a bonus shot and removes the item's own
 * collider. It also schedules every RollingObject-tagged object for destruction after 1.5 s and
 * stops the push.
 */
using System.Collections;
using UnityEngine;

public class RollingItemScript : MonoBehaviourHelper
{
    public float speed;
    private Rigidbody2D rb;
    private Collider2D collider2D;
    private Vector3 movement;
    public bool square;
    public bool roll = true;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<MeshRenderer>().sortingOrder = 1;
        rb = GetComponent<Rigidbody2D>();
        collider2D = GetComponent<Collider2D>();
        // A unit vector toward negative x; each physics step adds a force of speed in that
        // direction.
        movement = new Vector3(-1, 0, 0);
    }

    private void FixedUpdate()
    {
        if (roll)
        {
            rb.AddForce(movement * speed, ForceMode2D.Force);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameManager.isTurnOn && gameManager.checkPlayerCollision)
        {
            Debug.Log("Turn is on");
            Destructible2D.D2dDestructible.SliceAll(new Vector3(transform.localPosition.x, 0, 0), new Vector3(transform.localPosition.x, -3, 0), 0.25f, gameManager.StampTex, 1f, -1);
            gameManager.bonusShoot = true;

            if (transform.gameObject.transform)
            {
                Debug.Log("Transform not null");
            }

            if (gameObject.GetComponent<Collider2D>())
            {
                // Removing the collider stops a later trigger from repeating the slice and the
                // bonus.
                Destroy(gameObject.GetComponent<Collider2D>());
            }

            GameObject[] objectsToDestroy = GameObject.FindGameObjectsWithTag("RollingObject");
            foreach (GameObject k in objectsToDestroy)
            {
                Destroy(k, 1.5f);
            }

            roll = false;
        }
        else
        {
            Debug.Log("Turn is not on");
        }
    }

    IEnumerator DestroyInSecs(float secs)
    {
        yield return new WaitForSeconds(.7f);
        DestroyImmediate(this.gameObject);
    }

    IEnumerator ResetRewardAmountText()
    {
        yield return new WaitForSeconds(0.5f);
        gameManager.uiManager.RewardedAmountText.text = string.Empty;
        gameManager.uiManager.RewardedAmountText.gameObject.transform.gameObject.SetActive(false);
    }
}
