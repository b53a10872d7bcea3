/*
 * Deals melee damage: while the player is inside this trigger, a timer runs and every attackGap
 * seconds the player's PlayerHealth.Hurt is called with damage.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {

	public GameObject target;
	float attackTimer;
	bool inRange;
	public int damage = 10;
	public float attackGap = 3.0f;

	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");

	}
	
	// Update is called once per frame
	void Update () {
		if(inRange)
		{
			attackTimer += Time.deltaTime;

			if(attackTimer >= attackGap)
			{
				target.GetComponent<PlayerHealth>().Hurt(damage);
				// The timer is not cleared when the player leaves, so after re-entering the first
				// hit can come sooner than attackGap.
				attackTimer = 0;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == target)
		{
			inRange = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject == target)
		{
			inRange = false;
		}
	}
}
