/*
 * Tracks the player's health, takes damage unless invincible, heals from pickups, and disables
 * PlayerControl once health reaches zero.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth : MonoBehaviour 
{
	public int startingHealth;
	public bool dead;
	public int health = 100;
	public bool invincible;
	private PlayerControl pc;
	private SpriteRenderer sr;

	void Start()
	{
		pc = GetComponent<PlayerControl>();
		sr = GetComponent<SpriteRenderer>();
		// The inspector health at Start becomes the cap for pickup healing.
		startingHealth = health;
		invincible = false;
		dead = false;
	}

	void Update()
	{
		if(health <= 0){
			dead = true;
			pc.enabled = false;
		}
	}

	void OnCollisionEnter(Collision col){
		if(col.collider.tag == "Pickup"){
			HealthPickup hp = col.gameObject.GetComponent<HealthPickup>();
			// Healing is capped; for example, health 90 with restore 25 and start 100 gives 100.
			if(health + hp.restore > startingHealth){
				health = startingHealth;
			}else{
				health += hp.restore;
			}
			Destroy(col.gameObject);
		}
	}

	public void Hurt(int damage) 
	{
		if(!invincible){
			health -= damage;
			StartCoroutine(Hurting());
		}else{
			Debug.Log("Tis but a scratch");
		}
	}

	IEnumerator Hurting()
	{
		sr.material.color = Color.red;
		yield return new WaitForSeconds(.5f);
		sr.material.color = Color.white;
	}
}
