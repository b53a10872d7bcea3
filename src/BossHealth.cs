/*
 * Tracks a boss's hit points and flashes its renderer red on each hit. It runs timed burn and
 * shock damage that other code switches on through the public flags, such as ExplosiveProjectile,
 * which also lowers health directly. At zero health it reveals nextLevel and destroys the boss.
 * Burn and shock lengths and per-tick damage are derived from startingHealth in Start, and both
 * effects advance the same deltaTime field.
 */
using UnityEngine;
using System.Collections;

public class BossHealth : MonoBehaviour {

	public GameObject nextLevel;

	public int health;
	public int startingHealth;
	public int weakness;
	
	public bool dead;
	public bool burning;
	public bool electric;
	
	Renderer mr;
	
	float deltaTime;
	float fireTime;
	int fireDamage;

	float electricTime;
	int electricDamage;
	
	float lastDamage = -10;
	float delay = 1.00f;

	float lastElectricDamage = -10;
	
	void Start () {
		mr = GetComponent<Renderer>();
		dead = false;
		startingHealth = health;

		// With health 300, a burn lasts 30 s at 10 per tick, and a shock lasts 20 s at 7 per tick,
		// because 300 / 40 is integer division.
		fireTime = startingHealth / 10.0f;
		fireDamage = startingHealth / 30;

		electricTime = startingHealth / 15.0f;
		electricDamage = startingHealth / 40;
		
		// nextLevel stays hidden until the boss dies, when Update activates it.
		if(nextLevel != null)
			nextLevel.SetActive (false);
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
		
		if(health <= 0)
		{
			if(rigidbody != null)
				rigidbody.isKinematic = true;

			if(nextLevel != null)
				nextLevel.SetActive (true);

			dead = true;
			Destroy(gameObject);
			this.enabled = false;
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
			// Ticks at most once per delay (1 s). Because lastDamage starts at -10, the first
			// frame of a burn deals damage at once.
			if(deltaTime > delay + lastDamage)
			{
				Hurt (fireDamage);
				Debug.Log (gameObject.name + " is burning");
				lastDamage = deltaTime;
			}
		}
		else
		{
			// Resetting both timers lets a later burning = true start a fresh, full-length burn.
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
