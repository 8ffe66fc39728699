/*
 * Edge collider that handles the player's knife leaving the play area and clears away rolling
 * items. On a player hit it updates the miss streaks, grants one-time unlocks and marks the knife
 * as grounded. After 0.5 s it freezes the knife and moves it to the current sword's reset point,
 * and 0.1 s later it turns input back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OutOfBoundsColliderScript : MonoBehaviourHelper
{
    public int collisionCount = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // GetComponentInParent lets a hit on any child collider of the knife count.
        if(collision.gameObject.GetComponentInParent<Player>())
        {
            collisionCount++;

            gameManager.failedFlipInARow++;
            // Exact equality grants the background only on the 20th miss in a row, and its
            // purchased flag keeps the unlock one-time.
            if (gameManager.failedFlipInARow == 20)
            {
                // Background keys use the name plus IS_PURCHASED only, with no GROUND part.
                if(PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[8] + Constants.IS_PURCHASED, 0) == 0)
                {
                    PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[8] + Constants.IS_PURCHASED, 1);
                    gameManager.uiManager.playItemUnlocked();
                }
            }

            gameManager.throwOfTheBoundInARow++;

            // Ground 7 unlocks on the first out-of-bounds hit of any kind.
            if (PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[7] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 0)
            {
                PlayerPrefs.SetInt(gameManager.groundManager.groundNameList[7] + Constants.GROUND + Constants.IS_PURCHASED, 1);
                gameManager.uiManager.playItemUnlocked();
            }

            collision.gameObject.GetComponentInParent<Player>().isOnGround = true;
            gameManager.isTurnOn = false;
            StartCoroutine(SetToCenter(collision));
        }
        else if (collision.gameObject.GetComponent<RollingItemScript>())
        {
            Destroy(collision.gameObject, 0.2f);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Triggered from Out of the Bounds Collider Script");
    }
    IEnumerator SetToCenter(Collision2D collision)
    {
        yield return new WaitForSeconds(0.5f);

        if (collision.gameObject.GetComponentInParent<Rigidbody2D>())
        {
            // Freezing Y and rotation holds the knife at the reset height instead of letting it
            // fall.
            collision.gameObject.GetComponentInParent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        }

        if (collision.gameObject.GetComponentInParent<Player>())
        {
            collision.gameObject.GetComponentInParent<Player>().transform.eulerAngles = new Vector3(0, 0, -133f);
            // x is 0, and y comes from swordResetPosition at the current swordNumber.
            collision.gameObject.GetComponentInParent<Player>().transform.position = new Vector3(0, gameManager.swordResetPosition[gameManager.swordNumber], 0);
        }
        StartCoroutine(EnableInput());
    }

    IEnumerator EnableInput()
    {
        yield return new WaitForSeconds(0.1f);
        gameManager.inputManager.allowed = true;
        // Stops every coroutine on this component, including any SetToCenter started by a later
        // hit.
        StopAllCoroutines();
    }
}
