/*
 * Keeps the player's health on a slider and flashes a red overlay when hit. At zero it disables
 * controls, plays a sound, then calls the level manager's Die after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SubjectHealth : MonoBehaviour
{
	public int currentHealth;

	[SerializeField] private Slider healthSlider;
	[SerializeField] private Image damageImage;
	[SerializeField] int startingHealth = 100;

	[SerializeField] private LevelManager levelman;
	float flashSpeed = 5f;
	[SerializeField] Color flashColour = new Color(1f, 0f, 0f, 0.1f);
	[SerializeField] GameObject headGroup;
	[SerializeField] Animator anim;


	AudioSource playerAudio;
	bool isDead;
	bool damaged;


	void Awake()
	{
		currentHealth = startingHealth;

		playerAudio = GetComponent<AudioSource>();
	}


	void Update()
	{
		// Only the frame after a hit shows the full flash, because the flag is reset every frame.
		// After that, Lerp moves the colour a fraction toward clear each frame.
		if(damaged)
		{
			damageImage.color = flashColour;
		}
		else
		{
			damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
		}
		damaged = false;
	}


	public void TakeDamage(int amount)
	{
		damaged = true;

		currentHealth -= amount;

		healthSlider.value = currentHealth;
		headGroup.GetComponent<Animation>().Play();
		// isDead makes Die run only once, even if later hits keep health at or below zero.
		if(currentHealth <= 0 && !isDead)
		{
			Die();
		}
	}


	public void Die()
	{
		gameObject.GetComponent<SubjectControls>().keysEnabled = false;
		isDead = true;

		playerAudio.Play();
		StartCoroutine(WaitAndDie(2f));
	}

	IEnumerator WaitAndDie(float seconds)
	{
		anim.SetTrigger("Die");
		yield return new WaitForSeconds(seconds);
		levelman.Die();
	}

	public void RegenerateHealth(){
		// Adds 5 and then clamps, so 98 becomes 103 and then 100.
		if (currentHealth < 100) {
			currentHealth += 5;
			healthSlider.value = currentHealth;
		}
		if (currentHealth > 100){
			currentHealth = 100;
			healthSlider.value = currentHealth;
		}
	}
}
