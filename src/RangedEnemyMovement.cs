using UnityEngine;

/// <summary>
/// Keeps a ranged enemy about backOff from the player, retreating when closer and approaching
/// otherwise.
/// </summary>
public class RangedEnemyMovement : MonoBehaviour {
	
	NavMeshAgent moveAgent;
	GameObject player;
	EnemyHealth eh;
    EnemyRangedAttack era;
    public float backOff = 5.0f;

	public bool stunned;
	
	// Use this for initialization
	void Start () {
        moveAgent = GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag("Player");
		eh = GetComponent<EnemyHealth>();
        era = GetComponent<EnemyRangedAttack>();

        moveAgent.updateRotation = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
		if (!eh.dead && !era.isFiring && !stunned) {
            // Points from the player to this enemy.
            Vector3 direction = transform.position - player.transform.position;
            if (direction.magnitude <= backOff)
            {
                // Too close: moves directly further away by the same distance.
                moveAgent.SetDestination(transform.position + direction);
            }
            else
            {
                // Otherwise targets a point on the enemy's side of the player at backOff.
                moveAgent.SetDestination(player.transform.position + direction.normalized * backOff);
            }
		}
        else
        {
            // While firing, stunned or dead, the agent stops where it is and physics motion is
            // cleared so the enemy holds still.
            moveAgent.SetDestination(transform.position);
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
        }
    }
}
