using UnityEngine;

/// <summary>
/// Player projectile that hurts enemies and disappears after five seconds or on hitting scenery.
/// </summary>
public class Projectile : MonoBehaviour {

	public int damage;
	public int damageType;
	public bool destroyOnHit;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 5.0f);
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Ignores triggers and the player so shots pass through their shooter.
		if(!other.isTrigger && other.tag != "Player")
		{
			if(other.tag == "Enemy")
			{
				if(other.GetComponent<EnemyHealth>() != null){
					other.GetComponent<EnemyHealth>().Hurt(damage);
					ElementalDamage(other.GetComponent<EnemyHealth>());
				}
				if(other.GetComponent<PropHealth>() != null && other.GetComponent<PropHealth>().enabled == true){
					other.GetComponent<PropHealth>().Hurt(damage);
				}
				if(other.GetComponent<BossObjectiveHealth>() != null){
					BossObjectiveHealth boh = other.GetComponent<BossObjectiveHealth>();
					boh.Hurt(damage);
					if(damageType == boh.weakness){
						boh.burning |= damageType == 1;
						boh.electric |= damageType == 2;
					}
				}
				// Like the player's other attacks, the boss is only hurt while it is opening.
				if(other.GetComponent<BossHealth>() != null && other.GetComponent<BossObjectiveManager>().opening == true){
					BossHealth bh = other.GetComponent<BossHealth>();
					bh.Hurt(damage);
					if(damageType == bh.weakness){
						bh.burning |= damageType == 1;
						bh.electric |= damageType == 2;
					}
				}
				if(destroyOnHit)
					Destroy(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Damage type 1 burns, 2 shocks, 3 flings, but only when it matches the target's weakness.
	/// </summary>
	void ElementalDamage(EnemyHealth eh)
	{
		if(damageType == eh.weakness)
		{
			Debug.Log ("He's weak");
			eh.burning |= damageType == 1;
			eh.electric |= damageType == 2;
			eh.flung |= damageType == 3;
		}
	}
}
