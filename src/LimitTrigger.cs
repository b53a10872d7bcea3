/*
 * Plays its clip once per level-and-sourceID key as soon as index is at or below limit. This class
 * never changes index or limit, so they come from the inspector or other code.
 */
using UnityEngine;

public class LimitTrigger : MonoBehaviour {

	public int index;
	public int limit;

	public int sourceID;
	string sourceReference;
	AudioSource source;
	
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
		sourceReference = Application.loadedLevelName + "/" + sourceID.ToString();
		
		// A missing key already reads as 0, so only a key already marked as played is left alone.
		if(PlayerPrefs.GetInt(sourceReference) != 1 )
		{
			PlayerPrefs.SetInt(sourceReference, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(index <= limit)
		{
			if(PlayerPrefs.GetInt(sourceReference) != 1)
			{
				source.Play();
				PlayerPrefs.SetInt(sourceReference, 1);
			}
		}
	}
}
