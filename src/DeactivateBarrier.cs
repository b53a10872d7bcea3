using UnityEngine;
using System.Collections.Generic;

public class DeactivateBarrier : MonoBehaviour {
	/// <summary>
	/// Destroys this barrier once every listed BossObjectiveHealth reports dead.
	/// </summary>
	public List<BossObjectiveHealth> objectives = new List<BossObjectiveHealth>();
	PropHealth ph;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Removal works on a copy of the list; a destroyed objective entry would throw on the dead
		// check.
		foreach(BossObjectiveHealth o in objectives.ToArray())
		{
			if(o.dead == true)
			{
				objectives.Remove(o);
			}
		}
		
		if (objectives.Count == 0) {
			Destroy(gameObject);
		}
	}
}
