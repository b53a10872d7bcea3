/*
 * Watches a list of objectives. Once every one reports dead, it counts downTime seconds and then
 * revives them all at startingHealth. opening is true for each frame in which all of them are
 * dead, and an empty list counts as all dead.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossObjectiveManager : MonoBehaviour {

	public List<GameObject> objectives = new List<GameObject>();
    float deadDeltaTime;
    public bool opening;
	public float downTime = 5.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        bool allDead = true;

        opening = true;
        foreach(GameObject o in objectives)
        {
			if(o.GetComponent<BossObjectiveHealth>().dead != true)
            {
                allDead = false;
                opening = false;
            }
        }

        if (allDead == true)
        {
            deadDeltaTime += Time.deltaTime;
            if (deadDeltaTime >= downTime)
            {
                foreach(GameObject o in objectives)
                {
                    o.GetComponent<BossObjectiveHealth>().dead = false;
                    // Health must be restored along with dead. Otherwise
                    // BossObjectiveHealth.Update would see health at zero or below and set dead
                    // again on the next frame.
                    o.GetComponent<BossObjectiveHealth>().health = o.GetComponent<BossObjectiveHealth>().startingHealth;
                }

                deadDeltaTime = 0;
            }
        }
	
	}
}
