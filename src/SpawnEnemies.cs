using UnityEngine;

/// <summary>
/// Spawns toSpawn every spawnTime seconds while this object's EnemyHealth is alive.
/// </summary>
public class SpawnEnemies : MonoBehaviour {

	public Rigidbody toSpawn;
	public Transform spawnPos;
	
	public float spawnTime;
	public float spawnTimer;

	EnemyHealth eh;

	// Use this for initialization
	void Start ()
	{
		spawnTimer = 0;
		eh = GetComponent<EnemyHealth>();
	}
	
	// Update is called once per frame
	void Update () {
	
		spawnTimer += Time.deltaTime;

		// Requires an EnemyHealth on the same object; the timer keeps counting after death.
		if(spawnTimer >= spawnTime && eh.dead == false)
		{
			Instantiate(toSpawn, spawnPos.position, this.transform.rotation);
			spawnTimer = 0;
		}
	}
}
