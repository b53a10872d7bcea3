using UnityEngine;

/// <summary>
/// Healing item; PlayerHealth reads restore when it collides with an object tagged Pickup.
/// </summary>
public class HealthPickup : MonoBehaviour {

	public int restore;

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().material.color = Color.blue;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
