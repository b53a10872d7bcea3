/*
 * Handles an enemy shot. It hurts the player on contact and is destroyed after 5 seconds, or on
 * hitting any other solid collider that is not tagged Enemy.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour {

	public int damage;
	public string damageType;
	public bool destroyOnHit;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 5.0f);
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(!other.isTrigger && other.tag != "Enemy")
		{
			if(other.tag == "Player")
			{
				other.GetComponent<PlayerHealth>().Hurt(damage);
				// Without destroyOnHit the shot passes through the player.
				if(destroyOnHit)
					Destroy (gameObject);
			}
			else
			{
				Destroy (gameObject);
			}
		}
	}
}
