using UnityEngine;

/// <summary>
/// Spins the collectible one degree about the y axis per frame, so speed follows frame rate.
/// </summary>
public class currency_anim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (new Vector3 (0.0f, 1.0f, 0.0f));
	}
}
