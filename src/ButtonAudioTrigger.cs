/*
 * Plays a clip when the player presses F while inside this trigger, once per level-and-sourceID
 * key in PlayerPrefs. The key is set to 1 as soon as playback starts.
 */
using UnityEngine;

public class ButtonAudioTrigger : MonoBehaviour {

	public int sourceID;
	string sourceReference;
	AudioSource source;
	bool canPlay;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();

		sourceReference = Application.loadedLevelName + "/" + sourceID.ToString();
		canPlay = false;
		if(PlayerPrefs.GetInt(sourceReference) != 1 )
		{
			PlayerPrefs.SetInt(sourceReference, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(canPlay && Input.GetKeyDown(KeyCode.F))
		{
			if(PlayerPrefs.GetInt(sourceReference) != 1)
			{
				source.Play();
				PlayerPrefs.SetInt(sourceReference, 1);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// canPlay stays true until the player leaves, so the F press can come at any time
			// while the player is inside.
			canPlay = true;

		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			canPlay = false;
			
		}
	}
}
