using UnityEngine;

/// <summary>
/// Power menu on the PlayerUI object; it stays open while Tab is held.
/// </summary>
public class RadialMenu : MonoBehaviour {

	public bool menuActive;

	// Update is called once per frame
	void Update () {
		menuActive = Input.GetKey(KeyCode.Tab);
	}
}
