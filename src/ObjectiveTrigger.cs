using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps its first child, the barrier, active until every listed objective has been destroyed.
/// </summary>
public class ObjectiveTrigger : MonoBehaviour {

	public List<GameObject> objectives;
	private GameObject barrier;

	// Use this for initialization
	void Start () {
		barrier = transform.GetChild(0).gameObject;
		barrier.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// Iterates over a copy because removing from the list while enumerating it directly would
		// throw.
		foreach (GameObject go in objectives.ToArray()) {
			if(go == null){
				objectives.Remove(go);
			}
		}
		// An empty list in the inspector opens the barrier on the first frame.
		if(objectives.Count == 0){
			barrier.SetActive(false);
		}
	
	}
}
