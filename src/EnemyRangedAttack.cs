/*
 * Gives an enemy a ranged attack. The SphereCollider radius is set to range, so trigger enter and
 * exit track whether the player is within reach. While the player is in range, a projectile is
 * fired toward them every attackGap seconds. isFiring marks a half-second window on each side of a
 * shot, which RangedEnemyMovement reads to stand still.
 */
using UnityEngine;

public class EnemyRangedAttack : MonoBehaviour {
	
	public GameObject target;
    public GameObject projectile;
    public bool isFiring;
    public float range = 5;
	float attackTimer;
	bool inRange;
	public int damage = 10;
	public float attackGap = 3.0f;
    public float speed = 3.0f;
	
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
		GetComponent<SphereCollider>().radius = range;
		inRange = false;
        isFiring = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(inRange)
		{
			attackTimer += Time.deltaTime;

            Vector3 direction = target.transform.position - transform.position;
            direction.Normalize();

            if(attackTimer >= attackGap)
			{
                // Spawned one unit above the enemy and aimed along direction. The velocity set
                // below uses direction as computed on this frame.
                GameObject p = Instantiate(projectile, transform.position + Vector3.up, Quaternion.LookRotation(direction)) as GameObject;
                p.GetComponent<EnemyProjectile>().destroyOnHit = true;
                p.GetComponent<EnemyProjectile>().damage = damage;

                Vector3 velocity = direction * speed;
                // The vertical part is dropped, so the shot moves more slowly when the player is
                // above or below. A direction of (0.6, 0.8, 0) with speed 3 gives a velocity of
                // (1.8, 0, 0).
                p.rigidbody.velocity = new Vector3(velocity.x, 0, velocity.z);

				attackTimer = 0;
			}

            // && binds before ||. With an attackGap of 3, isFiring is true while the timer is
            // between 2.5 and 3 or at 0.5 and below.
            if (attackTimer >= attackGap-.5f && attackTimer <= attackGap || attackTimer <= .5f)
            {
                isFiring = true;
            }
            else
            {
                isFiring = false;
            }
		}
        else
        {
            isFiring = false;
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
