using UnityEngine;

/// <summary>
/// Chases the player each frame via the NavMeshAgent unless dead or stunned.
/// </summary>
public class BasicEnemyMovement : MonoBehaviour {

	NavMeshAgent moveAgent;
	GameObject player;
	EnemyHealth eh;

	public bool stunned;

	// Use this for initialization
	void Start () {
		moveAgent = GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag("Player");
		eh = GetComponent<EnemyHealth>();

		// Rotation is left to other code; the agent only moves the object.
		moveAgent.updateRotation = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Stunned is set and cleared by EnemyHealth while shocked or flung.
		if (!eh.dead && !stunned) {
			moveAgent.SetDestination (player.transform.position);
		} else {
			// The agent stops where it is rather than walking on to the last destination.
			moveAgent.SetDestination (transform.position);
		}
	}
}
