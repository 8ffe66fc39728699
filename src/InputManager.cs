/*
 * Turns left-button or touch input into world-space swipe events for any subscribers and withholds
 * them while allowed is false. It starts a tutorial timer after each release. The events are
 * static, so their handlers are shared by every instance. The script also quits the app on Home,
 * Escape or Menu, and hides the player's trajectory dots whenever input is blocked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class InputManager : MonoBehaviourHelper
{
	public bool allowed = true;
	public bool tutorialAllowed;

	private Vector3 startPosition;

	public static event Action<Vector3> OnSwipeStarted;
	public static event Action<Vector3, Vector3, Vector3> OnSwipe;
	public static event Action<Vector3, Vector3, Vector3> OnSwipeEnded;
	public static event Action OnShowTutorial;
	public static event Action UIClick;

	public Vector3 NullVector;

	private void Update()
	{
		// Rolling wood mode forces input off, and this script never turns it back on.
		if (gameManager.rollingWoodMode)
		{
			allowed = false;
		}
		if (!allowed)
		{
			DisableTrajectory();
		}

		// Mouse Button and Touch Functionality Management
		if (Input.GetMouseButtonDown(0))
		{
			// Cancels any tutorial timer still pending from the previous release.
			StopAllCoroutines();
			startPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			if (OnSwipeStarted != null && allowed)
				OnSwipeStarted(startPosition);
		}
		else if (Input.GetMouseButton(0))
		{
			Vector3 endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The direction points from the current point back to the start, against the drag. A
			// start of (0,0) and a current point of (-2,-1) give (2,1).
			Vector3 direction = (startPosition - endPosition);

			if (OnSwipe != null && allowed)
				OnSwipe(direction, startPosition, endPosition);

			if (EventSystem.current.IsPointerOverGameObject())
				UIClick();
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// A start equal to NullVector counts as no swipe, so the dots are hidden instead.
			if (startPosition != NullVector && allowed)
			{
				Vector3 endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Vector3 direction = (startPosition - endPosition);

				if (OnSwipeEnded != null && allowed)
					OnSwipeEnded(direction, startPosition, endPosition);
			}
			else
			{
				DisableTrajectory();
			}

			if (tutorialAllowed)
			{
				StartCoroutine(waitForUnResponsiveLimit());
			}
		}

		// Back button and Escape button inside Game Management
		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			gameManager.home_pressed = true;
			Application.Quit();
		}
	}

	IEnumerator waitForUnResponsiveLimit()
	{
		yield return new WaitForSeconds(5f);
		if (tutorialAllowed)
		{
			OnShowTutorial();
		}
	}

	private void DisableTrajectory()
	{
		if (FindObjectOfType<Player>())
		{
			Player player = FindObjectOfType<Player>();
			foreach (Transform dot in player.trajectoryDots)
			{
				if (dot)
				{
					dot.gameObject.SetActive(false);
				}
			}
		}
	}
}
