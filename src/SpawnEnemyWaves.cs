/*
 * Spawns one random prefab at each spawn point whenever spawnTime has elapsed or wave is empty. It
 * adds each spawn to wave and gives it a random weakness.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnEnemyWaves : MonoBehaviour {

	public Rigidbody[] toSpawn;
    public List<Rigidbody> wave = new List<Rigidbody>();
	public Transform[] spawnPoints;
	
	public float spawnTime;
	public float spawnTimer;

	bool invincible;

	// Use this for initialization
	void Start ()
	{
		spawnTimer = 0;
		if(GetComponent<EnemyHealth>() != null)
		{
			invincible = false;
		}
		else
			invincible = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		spawnTimer += Time.deltaTime;

		// This class never removes entries from wave, so after the first spawn only the timer
		// starts further waves.
		if(spawnTimer >= spawnTime || wave.Count == 0 )
		{
			foreach(Transform sp in spawnPoints)
			{
                Debug.Log ("spawning");
				Rigidbody ins = Instantiate(toSpawn[Random.Range(0, toSpawn.Length)], sp.position, sp.rotation) as Rigidbody;
                wave.Add(ins);
                // Random.Range with int arguments excludes the maximum, so the weakness is 1 or 2,
                // never 3.
                ins.GetComponent<EnemyHealth>().weakness = Random.Range(1, 3);
			}
			spawnTimer = 0;
		}
	}
}
