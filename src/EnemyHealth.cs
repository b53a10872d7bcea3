/*
 * Handles a regular enemy's health. It creates an on-screen health bar under the PlayerUI object
 * and moves it over the enemy every frame. It runs the burn, shock and fling effects that other
 * code starts through the public flags, and it stuns the movement scripts during shock and fling.
 * At zero health it drops a HealthPickup and destroys itself. All three effects share one
 * deltaTime field.
 */
using UnityEngine;
using System.Collections;

public class EnemyHealth : MonoBehaviour {

	public GameObject healthBar;
	GameObject healthBarInst;
	public GameObject healthDrop;
    GameObject healthDropInst;
    float offSet;
    EnemyHealthBar ebh;

    public int health;
	int startingHealth;
	public int weakness;
	
	public bool burning;
	public bool electric;
	public bool flung;
	public bool dead;
	
	Renderer mr;
	BasicEnemyMovement bem;
	RangedEnemyMovement rem;
	
	float deltaTime;
	float fireTime;
	int fireDamage;
	float electricTime;
	int electricDamage;
	float flingForce;
	float flingStunTime;
	
	float lastFireDamage = -10;
	float delay = 1.00f;
	float lastElectricDamage = -10;
	/// <summary>
	/// Makes the fling impulse apply only on the first frame of a fling. It is restored when the
	/// stun ends.
	/// </summary>
	bool fireOnce = true;
	
	// Use this for initialization
	protected void Awake ()
	{
		// This is recorded in Awake, which runs during Instantiate, so the derived effect values
		// use the inspector health before any damage.
		startingHealth = health;
		if(GetComponent<BasicEnemyMovement>() != null)
			bem = GetComponent<BasicEnemyMovement>();
		if(GetComponent<RangedEnemyMovement>() != null)
			rem = GetComponent<RangedEnemyMovement>();
		dead = false;
		burning = false;
		electric = false;
		mr = GetComponent<Renderer>();
        healthBarInst = Instantiate(healthBar) as GameObject;
        healthBarInst.transform.SetParent(GameObject.FindGameObjectWithTag("PlayerUI").transform);
        ebh = healthBarInst.GetComponent<EnemyHealthBar>();
        ebh.eh = this;
        ebh.xScale = .2f;
        ebh.yScale = .05f;
        // Places the bar 15% of the screen height above the enemy, for example 162 pixels on a
        // 1080-pixel-tall screen.
        offSet = Screen.height * .15f;

		// With health 150, a burn lasts 15 s at 5 per tick and a shock lasts 10 s at 3 per tick.
		// The fling uses a force of 15 and stuns for 10 s.
		fireTime = startingHealth / 10.0f;
		fireDamage = startingHealth / 30;
		electricTime = startingHealth / 15.0f;
		electricDamage = startingHealth / 40;
		flingForce = startingHealth / 10.0f;
		flingStunTime = startingHealth / 15.0f;
	}
	
	// Update is called once per frame
	protected void Update ()
	{
        // Screen coordinates start at the bottom left, so adding offSet to y moves the bar upward.
        Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
        ebh.xPos = pos.x;
        ebh.yPos = pos.y + offSet;

        if (burning == true)
        {
            OnFire();
        }

        if (electric == true)
        {
            Electrocuted();
        }

        if (flung == true)
        {
            Flung();
        }

        // Only bem is disabled here. The rigidbody is made kinematic before the drop spawns and
        // the object is destroyed.
        if (health <= 0)
        {
            if (bem != null)
                bem.enabled = false;
            if (GetComponent<Rigidbody>() != null)
                GetComponent<Rigidbody>().isKinematic = true;

			healthDropInst = Instantiate(healthDrop, transform.position, transform.rotation) as GameObject;
            // The pickup restores a fifth of startingHealth in integer division: 150 gives 30.
            healthDropInst.GetComponent<HealthPickup>().restore = startingHealth/5;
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
			// The first burn tick is immediate because lastFireDamage starts at -10. After that it
			// ticks once per second.
			if(deltaTime > delay + lastFireDamage)
			{
				Hurt (fireDamage);
				Debug.Log (gameObject.name + " is burning");
				lastFireDamage = deltaTime;
			}
		}
		else
		{
			deltaTime = 0;
			lastFireDamage = -10;
			burning = false;
		}
	}

	public void Electrocuted()
	{
		deltaTime += Time.deltaTime;
		
		if(deltaTime <= electricTime)
		{			
			// The stun flags are set on every frame of the shock and cleared when it ends, so
			// movement stops for electricTime.
			if(bem != null)
				bem.stunned = true;
			if(rem != null)
				rem.stunned = true;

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

			if(bem != null)
				bem.stunned = false;
			if(rem != null)
				rem.stunned = false;
		}
	}

	public void Flung()
	{
		if(fireOnce)
		{
			Vector3 target = GameObject.FindGameObjectWithTag("Player").transform.position;
			// The push points from the player to the enemy. tarVec is not normalised, so the force
			// grows with distance: 4 units away with a flingForce of 15 gives an impulse of 60.
			Vector3 tarVec = transform.position - target;
			rigidbody.AddForce(tarVec * flingForce, ForceMode.Impulse);
		}

		deltaTime += Time.deltaTime;

		// Once deltaTime is positive, which is after the first frame, no more impulse is applied
		// for this fling.
		if(deltaTime > 0)
			fireOnce = false;
		
		if(deltaTime <= flingStunTime)
		{			
			if(bem != null)
				bem.stunned = true;
			if(rem != null)
				rem.stunned = true;
		}
		else
		{
			deltaTime = 0;
			flung = false;
			fireOnce = true;

			if(bem != null)
				bem.stunned = false;
			if(rem != null)
				rem.stunned = false;
		}
	}

	IEnumerator Delay(float time)
	{
		yield return new WaitForSeconds(time);
	}
}
