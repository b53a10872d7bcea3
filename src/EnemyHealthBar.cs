using UnityEngine;

/// <summary>
/// Screen-space health bar placed by its EnemyHealth; it shrinks with the enemy's health and goes
/// when the enemy does.
/// </summary>
public class EnemyHealthBar : MonoBehaviour {

	public EnemyHealth eh;
	public float xPos, yPos;
	public float xScale, yScale;
	float fullHealth;

	// Use this for initialization
	void Start () {
		fullHealth = eh.health;
	}
	
	// Update is called once per frame
	void Update () {
		if(eh == null)
		{
			Destroy(gameObject);
			return;
		}

		transform.position = new Vector3(xPos, yPos, 0);
		transform.localScale = new Vector3(xScale * eh.health / fullHealth, yScale, 1);
	}
}
