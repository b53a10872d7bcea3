/*
 * Gives a boss objective the same damage, red flash and timed burn and shock logic as the boss.
 * Reaching zero only sets dead: the object is not destroyed. BossObjectiveManager can later clear
 * dead and restore health, and DeactivateBarrier reads dead.
 */
using UnityEngine;
using System.Collections;

public class BossObjectiveHealth : MonoBehaviour {

	public int health;
	public int startingHealth;
	public int weakness;
	
	public bool dead;
	public bool burning;
	public bool electric;
	
	Renderer mr;
	BasicEnemyMovement bem;
	
	float deltaTime;
	float fireTime;
	int fireDamage;

	float electricTime;
	int electricDamage;

	float lastDamage = -10;
	float delay = 1.00f;

	float lastElectricDamage = -10;
	
	void Start () {
		dead = false;
		mr = GetComponent<Renderer>();
		startingHealth = health;

		fireTime = startingHealth / 10.0f;
		fireDamage = startingHealth / 30;

		// The shock here is much shorter than the burn. With health 200, electricTime is 4 s
		// against a fireTime of 20 s, with 5 and 6 damage per tick.
		electricTime = startingHealth / 50.0f;
		electricDamage = startingHealth / 40;

		Debug.Log ("Shock stats: " + electricTime + "||" + electricDamage);
	}
	
	void Update ()
	{	
		if(burning == true)
		{
			OnFire();
		}

		if (electric == true) 
		{
			Electrocuted();	
		}
		
		// This class never clears dead. Further hits keep lowering health below zero.
		if(health <= 0)
		{
			dead = true;
		}
	}
	
	public void Hurt(int damage)
	{
		Debug.Log ("hurt " + damage);
		health -= damage;
		StartCoroutine(Hurting());
	}
	
	IEnumerator Hurting()
	{
		mr.material.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		mr.material.color = Color.white;
	}

	public void OnFire()
	{
		deltaTime += Time.deltaTime;

		if(deltaTime <= fireTime)
		{	
			if(deltaTime > delay + lastDamage)
			{
				Hurt (fireDamage);
				Debug.Log (gameObject.name + " is burning");
				lastDamage = deltaTime;
			}
		}
		else
		{
			deltaTime = 0;
			lastDamage = -10;
			burning = false;
		}
	}

	public void Electrocuted()
	{
		deltaTime += Time.deltaTime;
		
		if(deltaTime <= electricTime)
		{
			// The first shock tick lands at once because lastElectricDamage starts at -10. After
			// that it ticks once per second.
			if(deltaTime > delay + lastElectricDamage)
			{
				Hurt (electricDamage);
				Debug.Log (gameObject.name +  " is SHOCKED at this predicament");
				lastElectricDamage = deltaTime;
			}
		}
		else
		{
			deltaTime = 0;
			lastElectricDamage = -10;
			electric = false;
		}
	}

	IEnumerator Delay(float time)
	{
		yield return new WaitForSeconds(time);
	}
}
