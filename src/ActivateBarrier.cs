using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the attached PropHealth disabled until every listed enemy has been destroyed, so the
/// barrier cannot be damaged early.
/// </summary>
public class ActivateBarrier : MonoBehaviour {

	public List<GameObject> enemies = new List<GameObject>();
	PropHealth ph;

	// Use this for initialization
	void Start () {
		ph = GetComponent<PropHealth>();
		ph.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Iterates over a copy because removing from the list while enumerating it would throw.
		foreach(GameObject e in enemies.ToArray())
		{
			if(e == null)
			{
				enemies.Remove(e);
			}
		}

		if (enemies.Count == 0) {
			ph.enabled = true;
		}
	}
}
