/*
 * Explodes on the first solid collider it touches, or is removed after 3 seconds. Every
 * non-trigger collider tagged Enemy within radius takes damage through whichever health components
 * it carries. A matching weakness adds an effect: regular enemies burn on damageType 1, shock on 2
 * and fling on 3, while bosses and objectives react only to 1.
 */
using UnityEngine;

public class ExplosiveProjectile : MonoBehaviour {

	public int damage;
	public int damageType;
	public int radius;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 3.0f);
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(!other.isTrigger )
		{
			Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
			foreach(Collider col in colliders)
			{
				if(col.tag == "Enemy" && col.isTrigger == false)
				{
					if(col.GetComponent<EnemyHealth>() != null)
					{
						EnemyHealth eh = col.GetComponent<EnemyHealth>();
						// Health is lowered directly rather than through Hurt, so there is no red
						// flash. The enemy's own Update handles death on its next frame.
						eh.health -= damage;
						ElementalDamage (damageType, eh);
					}
					// A disabled PropHealth is skipped. ActivateBarrier relies on this to keep a
					// barrier immune until its enemies are gone.
					if(col.GetComponent<PropHealth>() != null && col.GetComponent<PropHealth>().enabled == true)
					{
						col.GetComponent<PropHealth>().Hurt(damage);
					}
					if(col.GetComponent<BossObjectiveHealth>() != null)
					{
						BossObjectiveHealth bh = col.GetComponent<BossObjectiveHealth>();
						bh.health -= damage;
						BossObjectiveElementalDamage(damageType, bh);
					}
					if(col.GetComponent<BossHealth>() != null)
					{
						BossHealth bh = col.GetComponent<BossHealth>();
						bh.health -= damage;
						BossElementalDamage(damageType, bh);
					}
				}
			}
			Destroy (gameObject);
		}
	}

	void ElementalDamage(int damageType, EnemyHealth eh)
	{
		if(damageType == eh.weakness)
		{
			Debug.Log ("He's weak");
			if(damageType == 1)
			{
				eh.burning = true;
			}
			else if(damageType == 2)
			{
				eh.electric = true;
			}
			else if (damageType == 3)
            {
                eh.flung = true;
            }

        }
	}

	void BossObjectiveElementalDamage(int damageType, BossObjectiveHealth boh)
	{
		if(damageType == boh.weakness)
		{
			Debug.Log ("He's weak");
			if(damageType == 1)
			{
				boh.burning = true;
			}
		}
	}

	void BossElementalDamage(int damageType, BossHealth bh)
	{
		if(damageType == bh.weakness)
		{
			Debug.Log ("He's weak");
			if(damageType == 1)
			{
				bh.burning = true;
			}
		}
	}
}
