/*
 * Moves an attack field sideways, by the "GP Move" axis when a named joystick is connected or
 * otherwise to the mouse's world x at height 9.23. It collects the trigger colliders it overlaps,
 * and invertGravity drops them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GPMassAttack : MonoBehaviour {

	Vector3 newPos;

	[SerializeField] private GameObject subject;

	List<Collider2D> enemies;

	void Start() {
		enemies = new List<Collider2D>();
	}

	void Update () {

		if (Input.GetJoystickNames ().Length > 0 && Input.GetJoystickNames () [0].Length > 0) {
			transform.Translate (Vector2.right * Input.GetAxis ("GP Move") * Time.deltaTime * 100);
		} else {
			newPos = new Vector3 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, 9.23f, 0);
			transform.position = newPos;
		}


	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		enemies.Add(collision);
	}

	void OnTriggerExit2D(Collider2D collision)
	{
		enemies.Remove(collision);
	}

	/// <summary>
	/// Sets gravity scale 5 and calls Fall on each collected collider's parents, then clears the
	/// list so the next attack starts empty.
	/// </summary>
	public void invertGravity() {
		foreach (Collider2D enemy in enemies) {

			enemy.GetComponentInParent<Rigidbody2D>().gravityScale = 5f;
			enemy.GetComponentInParent<EnemyAI>().Fall();

		}

		enemies.Clear ();
	}
}
