/*
 * Drives an idle sword that flips itself on a timer. On enable it schedules flip to repeat; flip
 * frees the rigidbody and pushes it opposite to movement, and Update spins it while isOnGround is
 * false. Sprite and trail visibility follow gameManager.isAutoFlipVisible, and the spin direction
 * alternates with each flip.
 */
using UnityEngine;
using System.Collections;
using System;
public class AutoFlipScript : MonoBehaviourHelper
{
	public bool isPrestige;
	[SerializeField]
	private float rotationSpeed;
	[SerializeField]
	private float movementSpeed;
	public bool isSticky = true;
	private bool clockWiseRotation;
	public bool isOnGround = true;
	public Vector3 movement;
	public int swordNumber;
	public float xPosition;

	void Start ()
	{
		// Range with int arguments excludes the upper bound, so this yields 0 or 1 and picks
		// either spin direction with even odds.
		int randomNumber = UnityEngine.Random.Range (0, 2);

		if (randomNumber == 0) {
			clockWiseRotation = true;
		} else {
			clockWiseRotation = false;
		}
		SpriteRenderer[] spriteRenderer = GetComponentsInChildren<SpriteRenderer> ();
		for (int i = 0; i < (spriteRenderer.Length); i++) {
			spriteRenderer [i].enabled = gameManager.isAutoFlipVisible;
		}
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild (i).name.Contains ("Trail")) {
				transform.GetChild (i).gameObject.GetComponent<TrailRenderer> ().enabled = gameManager.isAutoFlipVisible;
			}
		}
	}

	void Update ()
	{
		if (!isOnGround) {
			if (clockWiseRotation) {
				transform.Rotate (new Vector3 (0, 0, -1) * rotationSpeed * Time.deltaTime);

				// eulerAngles.z is reported in the 0–360 range, so the trail turns off once the
				// sword is within 45 degrees counterclockwise of upright.
				if (transform.eulerAngles.z < 45) {
					GetComponentInChildren<TrailRenderer> ().enabled = false;

				}
			} else {
				transform.Rotate (new Vector3 (0, 0, 1) * rotationSpeed * Time.deltaTime);
				if (transform.eulerAngles.z < 45) {
					GetComponentInChildren<TrailRenderer> ().enabled = false;
				}
			}
		}
	}

	void OnEnable ()
	{
		float secs = UnityEngine.Random.Range (4f, 7f);
		// The first flip comes after a random 4–7 seconds and then repeats every 5 seconds.
		// OnDisable cancels it, so re-enabling does not stack a second schedule.
		InvokeRepeating ("flip", secs, 5f);
	}

	void OnDisable ()
	{
		cancelFlip ();
	}

	private void flip ()
	{
		foreach (Transform child in transform) {
			if (child.CompareTag ("EdgeCollider")) {
				child.GetComponent<Collider2D> ().isTrigger = true;
			}
		}
		GetComponent<Rigidbody2D> ().gravityScale = 1;
		GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
		GetComponentInChildren<TrailRenderer> ().enabled = gameManager.isAutoFlipVisible;
		GetComponent<Rigidbody2D> ().AddForce (-movement * movementSpeed);
		StartCoroutine (AnimationCoroutine ());
		isOnGround = false;
		// The direction is toggled after the launch, so consecutive flips spin opposite ways.
		clockWiseRotation = !clockWiseRotation;
	}

	IEnumerator AnimationCoroutine ()
	{
		yield return new WaitForSeconds (0.5f); 
		if (this.gameObject.GetComponent<Animator> () && !isPrestige) {
			this.gameObject.GetComponent<Animator> ().SetTrigger ("PenKnife");
			GetComponentInChildren<TrailRenderer> ().enabled = false;
		}
	}

	private void cancelFlip ()
	{
		CancelInvoke ("flip");
	}
}
