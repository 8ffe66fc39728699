/*
 * Spawns the selected sword prefab as a child of this object each time it is enabled, then holds
 * it still and raises its sprites' draw order. Each left click while fireAllowed is true asks that
 * sword's Player component to throw it. The coroutine spawns a sword again after a 0.2 second
 * wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcadeKnifeGenerationScript : MonoBehaviourHelper
{
    public GameObject sword;
    public bool fireAllowed;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Create Knife Start");
        fireAllowed = true;
    }
    private void OnEnable()
    {
        fireAllowed = true;
        createKnife();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && fireAllowed)
        {
            Debug.Log("Fire a knife");
            // Throws the most recently spawned sword, because createKnife overwrites this field.
            sword.GetComponent<Player>().ThrowKnife();
        }
    }

    public IEnumerator CreateKnifeCoroutine()
    {
        yield return new WaitForSeconds(0.2f);
        createKnife();
    }

    public void createKnife()
    {
        Debug.Log("Create Knife method");
        // The prefab comes from the shop's list, indexed by the game manager's current sword
        // number.
        sword = Instantiate(gameManager.shopManager.SwordPrefabs[gameManager.swordNumber], transform);
        sword.transform.localScale = new Vector3(.6f, .6f, .6f);
        sword.transform.localEulerAngles = new Vector3(0,0,45);
        sword.transform.localPosition = new Vector3(-0.15f,0,0);

        if (sword.GetComponent<AutoFlipScript>())
        {
            Destroy(sword.GetComponent<AutoFlipScript>());
        }
        



        // With zero gravity and frozen rotation, the sword stays at the local pose set above
        // instead of falling.
        sword.GetComponent<Rigidbody2D>().gravityScale = 0f;
        sword.GetComponent<Rigidbody2D>().freezeRotation = true;
        if (sword.GetComponent<SpriteRenderer>())
        {
            sword.GetComponent<SpriteRenderer>().sortingOrder = 4;
        }

        // Child renderers also get order 4, so every part of the sword draws on the same layer.
        SpriteRenderer[] spriteRenderList = sword.transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (var spr in spriteRenderList)
        {
            spr.sortingOrder = 4;
        }
    }
}
