using UnityEngine;
using System.Collections.Generic;
public class NumericalAudioTrigger : MonoBehaviour {

	public List<GameObject> enemies = new List<GameObject>();
	public int sourceID;
	string sourceReference;
	AudioSource source;
	
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
		sourceReference = Application.loadedLevelName + "/" + sourceID.ToString();
		
		if(PlayerPrefs.GetInt(sourceReference) != 1 )
		{
			PlayerPrefs.SetInt(sourceReference, 0);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Destroyed enemies compare equal to null in Unity, so they are pruned from a copy of the
		// list.
		foreach(GameObject e in enemies.ToArray())
		{
			if(e == null)
			{
				enemies.Remove(e);
			}
		}

		// Plays once, as soon as the list is empty and the stored flag is not yet set.
		if (enemies.Count == 0 && PlayerPrefs.GetInt(sourceReference) != 1) {
			Debug.Log ("allclear");
			source.Play();
			PlayerPrefs.SetInt(sourceReference, 1);	
		}
	}
}
