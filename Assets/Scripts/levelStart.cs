using UnityEngine;

/// <summary>
/// Plays the "fade" clip once when the object starts.
/// </summary>
public class levelStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Animation>().Play ("fade");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
