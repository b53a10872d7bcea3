/*
 * Burns the player while they are inside this trigger. The first frame deals damage and then it
 * repeats once per second. Leaving resets the timers, so re-entering hurts at once.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

	bool onPlayerEnter;
	float deltaTime;
	
	PlayerHealth ph;
	float delay = 1.00f;
	float lastDamage = -10;

	// Use this for initialization
	void Start () {
		renderer.material.color = Color.red;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(onPlayerEnter == true)
		{
			deltaTime += Time.deltaTime;
			// Integer division: a startingHealth of 100 gives 3 damage per tick.
			int fireDamage = ph.startingHealth/ 30;
			
			if(deltaTime > delay + lastDamage)
			{
				ph.Hurt (fireDamage);
				Debug.Log ("You is burning");
				lastDamage = deltaTime;
			}
		}
		else
		{
			deltaTime = 0;
			lastDamage = -10;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			onPlayerEnter = true;
			ph = other.GetComponent<PlayerHealth>();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			onPlayerEnter = false;
		}
	}
}
