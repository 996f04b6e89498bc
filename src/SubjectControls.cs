/*
 * Drives the player's walking, jumping and crouching. Update sets a signed speed from buttons and
 * facing, translates by the horizontal axis, flips on direction change, and starts jumps or
 * crouches. Input is ignored while keys are disabled or a mass attack is active. isJumping swaps
 * the body for the blob with a smaller collider and sets inAir, only when touchingGrounds is
 * empty. stopJumping reverses this.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SubjectControls : MonoBehaviour {

	[SerializeField] private Animator thisAnimator;

	[SerializeField] private LevelManager levelMan;
	GameManager gameMan;

	public bool inAir;
	public bool keysEnabled;
	public bool crouching;

	GameObject blob;
	GameObject body;

	private float speed = 5f;
	private float timer;

	public bool facingRight = true; 

	Vector3 newPos;

	public List<GameObject> touchingGrounds;

	void Awake () {
		gameMan = (GameManager)FindObjectOfType (typeof(GameManager));
	}

	void Start(){
	
		blob = transform.Find ("Blob").gameObject;
		body = transform.Find ("Body").gameObject;

		// With no checkpoint and a build index above 2, the level opens with an automatic jump
		// after 0.5 s before keys are enabled. Otherwise control starts at once.
		if (gameMan.lastCheckpoint == 0) {
			if (SceneManager.GetActiveScene ().buildIndex > 2) {
				StartCoroutine (WaitAndJump (0.5f));
			} else {
				keysEnabled = true;
			}
		} else {
			keysEnabled = true;
		}
	}
	
	IEnumerator WaitAndJump(float seconds) {
		isJumping();
		yield return new WaitForSeconds(seconds);
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (2000f, 5000f));
		keysEnabled = true;
	}
	
	void Update(){

		//Controles
		if(keysEnabled && !GetComponent<SubjectAttacksControls>().isMassAttacking) {

			// Speed magnitude is 5 walking, 2 crouching and 15 otherwise, signed by facing. It
			// scales the horizontal axis in the translate below.
			if (!Input.GetButton ("Crouch") && Input.GetButton ("Walk")) {
				
				if (facingRight) {
					speed = 5f;
				} else {
					speed = -5f;
				}
			} else if(Input.GetButton ("Crouch")) {
				
				if (facingRight) {
					speed = 2f;
				} else {
					speed = -2f;
				}
			} else if(facingRight) {
				speed = 15f;
			} else{
				speed = -15f;
			}

			thisAnimator.SetBool ("isWalking", Input.GetButton ("Walk"));
			thisAnimator.SetFloat ("isSprinting", Input.GetAxis ("Horizontal"));

			transform.Translate (Vector2.right * Input.GetAxis("Horizontal") * Time.deltaTime * speed);

			if (Input.GetAxis ("Horizontal") < -0.1 && facingRight == true) {
				Flip ();
				speed = speed * -1;
			} else if(Input.GetAxis ("Horizontal") > 0.1 && facingRight == false) {
				Flip();
				speed = speed * -1;
			}

			// Clearing touchingGrounds lets isJumping switch to the blob. Horizontal force is
			// axis*80*(|speed|+10): a full sprint gives 80*25=2000, a walk 1200. Vertical force is
			// the Jump axis times 6000.
			if (!inAir && !crouching && Input.GetButtonDown("Jump") && !GetComponent<SubjectAttacksControls>().isAttacking) {
				touchingGrounds.Clear();
				isJumping ();
				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (Input.GetAxis("Horizontal") * 80 * (Mathf.Abs (speed) + 10), Input.GetAxis ("Jump") * 6000));
			}

			if (!inAir && Input.GetButton ("Crouch") && !crouching) {
				crouching = true;
				thisAnimator.SetBool ("isCrouching", true);

				// The body and children of the second child turn half transparent only while
				// levelMan.underAttack is 0.
				if (levelMan.underAttack == 0) {
					Color newBodyColor = body.GetComponent<Renderer> ().material.color;
					newBodyColor.a = 0.5f;
					body.GetComponent<Renderer> ().material.color = newBodyColor;
				
					foreach (Transform minitentacolo in transform.GetChild(1)) {
						if (minitentacolo.childCount > 0) {
							minitentacolo.GetChild (0).GetComponent<Renderer> ().material.color = newBodyColor;
						}
						minitentacolo.GetComponent<Renderer> ().material.color = newBodyColor;
					}
				}
			}


		}
		// Sits outside the key check, so releasing crouch on the ground restores full opacity even
		// while keys are disabled.
		if (!inAir && crouching && !Input.GetButton ("Crouch")) {
			crouching = false;
			thisAnimator.SetBool ("isCrouching", false);

			Color newBodyColor = body.GetComponent<Renderer> ().material.color;
			newBodyColor.a = 1f;
			body.GetComponent<Renderer> ().material.color = newBodyColor;

			foreach (Transform minitentacolo in transform.GetChild(1)) {
				if (minitentacolo.childCount > 0) {
					minitentacolo.GetChild (0).GetComponent<Renderer> ().material.color = newBodyColor;
				}
				minitentacolo.GetComponent<Renderer> ().material.color = newBodyColor;
			}
		}

		// Each full second crouched while underAttack is 0 calls RegenerateHealth once, then
		// resets the timer.
		if (crouching && levelMan.underAttack == 0) {
			timer += Time.deltaTime;

			if (timer >= 1) {
			
				gameObject.GetComponent<SubjectHealth> ().RegenerateHealth ();
				timer = 0;

			}
		}

		// Airborne, the object spins 2000 degrees per second; stopJumping resets the rotation.
		if (inAir) {
			transform.Rotate(new Vector3(0,0,1) * 2000 * Time.deltaTime);
		}
	}
	
	void Flip(){
		facingRight = !facingRight; 
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}


	//Jump -- Stop Jump
	public void stopJumping() {
		blob.SetActive (false);
		body.SetActive (true);
		GetComponent<CircleCollider2D> ().radius = 2.3f;
		inAir = false;
		thisAnimator.SetBool ("isJumping", false);
		transform.rotation = Quaternion.identity;
	}
	
	public void isJumping (){

		if (touchingGrounds.Count == 0) {
			body.SetActive (false);
			GetComponent<CircleCollider2D> ().radius = 1.8f;
			blob.SetActive (true);
			inAir = true;
			thisAnimator.SetBool ("isJumping", true);
		}
	}
}
