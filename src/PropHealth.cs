using UnityEngine;

/// <summary>
/// Health for a breakable prop such as a barrier; the prop is destroyed once Health flags it dead.
/// </summary>
public class PropHealth : Health {

	// LateUpdate is called once per frame, after Health's Update
	void LateUpdate () {
		if(dead)
			Destroy(gameObject);
	}
}
