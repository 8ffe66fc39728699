/*
 * Plays a scripted swipe demonstration on the scene's Player. The Swipe coroutine shows the dots
 * and makes five swipes from one fixed start to successively higher points, with short pauses
 * between them. It then hides the dots and clears inProcess. OnEnable starts a run, OnDisable
 * stops it, and Update starts a new run after each one finishes, so the demo loops while enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManagerScript : MonoBehaviourHelper {

	Player player;
	bool inProcess = false;

	// Use this for initialization
	void Start () {
	}

	void OnEnable(){
		// inProcess is set before the coroutine starts, so the Update in the same cycle does not
		// launch a second overlapping run.
		inProcess = true;
		StartCoroutine(Swipe());
	}

	void OnDisable(){
		StopAllCoroutines();
	}
	
	// Update is called once per frame
	void Update () {
		// The Player is looked up every frame, so one that appears later is picked up. Until then,
		// the null checks in Swipe skip each step.
		player = FindObjectOfType<Player> ();

		if (!inProcess) {
			inProcess = !inProcess;
			StartCoroutine (Swipe ());
		}
	}

	IEnumerator Swipe(){
		yield return new WaitForSeconds (.55f);


		if(player)
			player.EnableDots (new Vector3(0f, -526f/1000f, 0f));

		yield return new WaitForSeconds (0.15f);
		if(player)
			player.Swipe (getMovement (new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 205f/1000f, 0f)), new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 205f/1000f, 0f));
		
		yield return new WaitForSeconds (.07f);
		if(player)
			player.Swipe (getMovement (new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 928f/1000f, 0f)), new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 928f/1000f, 0f));
		
		yield return new WaitForSeconds (.07f);
		if(player)
			player.Swipe (getMovement (new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 1637f/1000f, 0f)), new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 1637f/1000f, 0f));
		
		yield return new WaitForSeconds (.12f);
		if(player)
			player.Swipe (getMovement (new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 2190f/1000f, 0f)), new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 2190f/1000f, 0f));
		
		yield return new WaitForSeconds (.07f);
		if(player)
			player.Swipe (getMovement (new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 2420f/1000f, 0f)), new Vector3(0f, -526f/1000f, 0f), new Vector3(0f, 2420f/1000f, 0f));
		
		yield return new WaitForSeconds (.2f);
		if(player)
			player.DisableDots ();

		inProcess = false;

	}

	/// <summary>
	/// Returns start minus current, so start (0,-0.526,0) and current (0,0.205,0) give
	/// (0,-0.731,0).
	/// </summary>
	Vector3 getMovement(Vector3 startPosition, Vector3 currentPosition){
		Vector3 movement = startPosition - currentPosition;
		return movement;
	}
}
