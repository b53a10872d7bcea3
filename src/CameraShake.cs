/*
 * Jitters the main camera's x and y at random within shakeAmount while shake counts down, then
 * snaps it back to posMem. Each P press adds 2 s of shake and raises shakeAmount by 0.5, and this
 * class never lowers shakeAmount.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float shake = 0f;
	public float shakeAmount = 0.50f;
	public float decreaseFactor = 1.0f;
	public float shakeDecreaseFactor = .1f;
	Vector3 posMem = new Vector3(0, 0, -20);
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
		if(shake > 0)
		{
			Camera.main.transform.localPosition = new Vector3(Random.insideUnitSphere.x * shakeAmount,Random.insideUnitSphere.y * shakeAmount, -20);
			// With decreaseFactor 1, shake drops by one per second, so a shake of 2 lasts about
			// two seconds.
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shake = 0;
			Camera.main.transform.localPosition = posMem;
		}

		if(Input.GetKeyDown(KeyCode.P))
		{
			shake += 2.0f;
			shakeAmount += .5f;
		}
	}
}
