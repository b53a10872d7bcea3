/*
 * Copies the target's position in LateUpdate, which runs after the Update calls of the same frame.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public GameObject target;

	// Use this for initialization
	void Start () {
	
	}

	void LateUpdate () {
		transform.position = target.transform.position;
	}
}
