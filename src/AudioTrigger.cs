/*
 * Plays a clip the first time the player enters this trigger, remembered per level in PlayerPrefs.
 * The key is the level name plus sourceID, and it is set to 1 once the clip finishes, so later
 * visits stay silent.
 */
using UnityEngine;

public class AudioTrigger : MonoBehaviour {

	public int sourceID;
	string sourceReference;
	AudioSource source;
	bool play;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();

		sourceReference = Application.loadedLevelName + "/" + sourceID.ToString();
		play = false;
		// A missing key already reads as 0, so this only writes 0 when the clip has not been
		// marked as played.
		if(PlayerPrefs.GetInt(sourceReference) != 1 )
		{
			PlayerPrefs.SetInt(sourceReference, 0);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			if(PlayerPrefs.GetInt(sourceReference) != 1)
			{
				source.Play();
				play = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		// The flag is saved only after playback ends, so a clip cut off partway can play again on
		// a later visit.
		if(play && !source.isPlaying)
		{
			PlayerPrefs.SetInt(sourceReference, 1);
		}

		if(Input.GetKeyDown(KeyCode.Backspace))
		{
			PlayerPrefs.DeleteAll();
			Debug.Log("reset");
		}
	}
}
