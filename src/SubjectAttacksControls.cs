/*
 * Reads the player's attack input. A melee press runs a timed tail attack. The mass-attack input,
 * when levelMan.currentGP is positive and the player is grounded, slows time to 0.2 and shows the
 * attack field. On release, the field's invertGravity runs, GP is spent and time is restored.
 * SubjectControls reads isMassAttacking and isAttacking to block movement and jumps.
 */
using UnityEngine;
using System.Collections;

public class SubjectAttacksControls : MonoBehaviour {

	[SerializeField] private Animator thisAnimator;
	[SerializeField] private LevelManager levelMan;

	SubjectControls subjCon;

	GameObject body;
	GameObject tailAttack;
	GameObject tail;
	GameObject blobGlow;
	[SerializeField] private GameObject attackField;

	public bool isMassAttacking;
	public bool isAttacking;

	Vector3 newPos;

	void Start () {
		subjCon = GetComponent<SubjectControls> ();
		body = transform.Find ("Body").gameObject;
		tailAttack = transform.Find ("TailAttack").gameObject;
		tail = body.transform.Find ("Tail").gameObject;
		blobGlow = transform.Find ("Blob").GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(!subjCon.crouching && subjCon.keysEnabled) {
			if (Input.GetButtonDown ("Melee Attack") || Input.GetAxis("Melee Attack") > 0.5) {
				if(!isMassAttacking) {
					StartCoroutine(TailAttack(0.5f));
				}
			}

			if(!isMassAttacking) {
				if (Input.GetButtonDown ("GP Attack") || Input.GetAxis ("GP Attack") > 0.5) {
					if (levelMan.currentGP > 0 && !subjCon.inAir) {
						isMassAttacking = true;
						Time.timeScale = 0.2f;
						attackField.SetActive (true);
						// With a gamepad the field starts above the player, since GPMassAttack
						// then moves it by axis rather than to the mouse.
						if (Input.GetJoystickNames ().Length > 0 && Input.GetJoystickNames () [0].Length > 0) {
							attackField.transform.position = new Vector3 (transform.position.x, 9.23f, 0);
						}
					}
				}
			}

			if(attackField.activeInHierarchy) {
				// Releasing right mouse or dropping the axis below 0.2 ends the attack.
				if (Input.GetMouseButtonUp(1) || Input.GetAxis ("GP Attack") < 0.2) {
					isMassAttacking = false;
					attackField.GetComponent<GPMassAttack>().invertGravity();
					attackField.SetActive(false);
					levelMan.UseGP();
					Time.timeScale = 1f;
				}
			}
		}


	}

	/// <summary>
	/// Disables movement keys for the given seconds. In the air it flashes the blob glow; on the
	/// ground it swaps the tail for the attack object and fires the animator trigger.
	/// </summary>
	IEnumerator TailAttack(float seconds) {
		isAttacking = true;
		subjCon.keysEnabled = false;
		if (subjCon.inAir) {
			blobGlow.SetActive(true);
			yield return new WaitForSeconds(seconds);
			blobGlow.SetActive(false);

		} else {
			tail.SetActive (false);
			tailAttack.SetActive (true);
			thisAnimator.SetTrigger ("tailAttack");
			yield return new WaitForSeconds (seconds);
			tail.SetActive (true);
			tailAttack.SetActive (false);
		}
		subjCon.keysEnabled = true;
		isAttacking = false;
	}


}
